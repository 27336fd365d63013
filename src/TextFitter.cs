using System;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

// This class handles fitting copy into a text element
public class TextFitter : MonoBehaviour
{
    // Private fields
    static string[] splitters = new string[] { " ", "\t", "\r\n", "\r", "\n" };

    // Public properties
    public string UnformattedText { get { return output.text; } set { FormatText(value); } }

    [SerializeField] Text output;
    /// <summary>
    /// Maximum characters per row, counting separating spaces.
    /// </summary>
    [SerializeField] int maxLength = 50;

    // Private method to format a text string to fit
    void FormatText(string text)
    {
        // Special case no text
        if ((text == null) || (text == string.Empty))
        {
            output.text = string.Empty;
            return;
        }

        // Create the output string
        StringBuilder builder = new StringBuilder();

        // Split incoming text into words
        string[] words = text.Split(splitters, StringSplitOptions.RemoveEmptyEntries);

        // Initialise total length of current row
        int totalLength = 0;

        // Initialise a flag to track whether the current word is the first in the row
        bool first = true;

        // Process all words
        foreach (string word in words)
        {
            // Get the length of the current word
            int wordLength = word.Length;

            // Add one for space if not the first word
            if (!first)
            {
                // wordLength counts the leading space, while the fit test below uses word.Length
                // plus one instead.
                wordLength++;
            }

            // If current word won't fit, add a new line
            // The first word of a row stays on it, however long.
            if (!first && ((totalLength + word.Length) + 1) > maxLength)
            {
                // With maxLength 50, a row at 45 plus a five-letter word gives 45 + 5 + 1 = 51, so
                // it wraps.
                builder.AppendLine();
                first = true;
                // The -1 cancels the space already counted in wordLength: a six-character entry
                // for "alpha" leaves the new row at 5.
                totalLength = -1;
            }

            // Add a space if not first, else toggle first flag to false
            if (first)
            {
                first = false;
            }
            else
            {
                builder.Append(' ');
            }

            // Add the number of characters in the word to our total line length
            totalLength += wordLength;

            // Append the word to our string builder
            builder.Append(word);
        }

        // Assign the string builder to the text element
        output.text = builder.ToString();
    }
}
