/*
 * Each frame, moves and scales the card transform to fill this object's RectTransform, dividing
 * the rect's width by 0.48 and its height by 0.66.
 */
using UnityEngine;

public class CardUIScaler : MonoBehaviour
{

	[SerializeField]
	private Transform m_CardTransform;
	
	private RectTransform parentTransform;
	private Vector2 inverseDimensions;
	
	void Awake()
	{
		parentTransform = transform as RectTransform;
		
		inverseDimensions = new Vector2(1f / 0.48f, 1f / 0.66f);
	}

	void Update()
	{
		var parent_rect = parentTransform.rect;
		
		// Example: a rect of 0.96 by 1.32 gives a scale of (2, 2, 1).
		var scale = new Vector3(parent_rect.width * inverseDimensions.x, parent_rect.height * inverseDimensions.y, 1f);
		
		m_CardTransform.position = parentTransform.position;
		m_CardTransform.localScale = scale;
	}
	
	public void FitCard()
	{
		// This repeats the Awake setup before calling Update, so the card can be fitted even if
		// Awake has not run yet.
		parentTransform = transform as RectTransform;
		inverseDimensions = new Vector2(1f / 0.48f, 1f / 0.66f);
		Update();
	}
}
