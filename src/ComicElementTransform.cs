/*
 * Animates an object's local 2D pose, meaning x and y position, x and y scale and z rotation,
 * between keyframes held in states. Reset snaps to the first keyframe and clears paused.
 * AnimateKeyframe captures the live pose as the start, takes a target keyframe and runs Animate,
 * which Stop or a later call cancels by name. Position z, scale z and the x and y rotations pass
 * through unchanged.
 */
using UnityEngine;
using System.Collections;

public class ComicElementTransform : MonoBehaviour
{
    [System.Serializable]
    public struct ViewState
    {
        public Vector2 position;
        public Vector2 scale;
        public float rotation;
    }

    public ViewState[] states;
    /// <summary>
    /// While true, Animate holds the pose without advancing its timer, so resuming continues from
    /// the same point.
    /// </summary>
    public bool paused;

    private AnimationCurve interpolation;
    private float timer;
    private float duration;
    private ViewState from;
    private ViewState to;

    private void Start()
    {
        Reset();
    }

    public void Reset()
    {
        this.StopCoroutine("Animate");

        // With no keyframes the transform is left as it is.
        if (states != null && states.Length > 0)
        {
            Vector3 newPos = gameObject.transform.localPosition;
            Vector3 newScl = gameObject.transform.localScale;
            Vector3 newRot = gameObject.transform.localRotation.eulerAngles;

            newPos.x = states[0].position.x;
            newPos.y = states[0].position.y;
            newScl.x = states[0].scale.x;
            newScl.y = states[0].scale.y;
            newRot.z = states[0].rotation;

            gameObject.transform.localPosition = newPos;
            gameObject.transform.localScale = newScl;
            gameObject.transform.localRotation = Quaternion.Euler(newRot);
        }

        paused = false;
    }

    public void AnimateKeyframe(int index, float duration, AnimationCurve curve)
    {
        this.StopCoroutine("Animate");

        this.interpolation = curve;
        this.duration = duration;
        timer = 0;
        from = GetCurrentState();
        // index must lie inside states; starting from the live pose lets an interrupted blend
        // carry on smoothly.
        to = states[index];

        this.StartCoroutine("Animate");
    }

    public void Stop()
    {
        this.StopCoroutine("Animate");
    }

    public ViewState GetCurrentState()
    {
        ViewState state;
        state = new ViewState();
        
        state.position.x = gameObject.transform.localPosition.x;
        state.position.y = gameObject.transform.localPosition.y;
        state.scale.x = gameObject.transform.localScale.x;
        state.scale.y = gameObject.transform.localScale.y;
        // eulerAngles reports z between 0 and 360, so a stored -30 reads back as 330.
        state.rotation = gameObject.transform.localRotation.eulerAngles.z;
        
        return state;
    }

    private IEnumerator Animate()
    {
        Vector3 pos = gameObject.transform.localPosition;
        Vector3 scl = gameObject.transform.localScale;
        Vector3 rot = gameObject.transform.localRotation.eulerAngles;

        while (timer < duration)
        {
            if (paused)
            {
                yield return null;
                continue;
            }

            float progress = interpolation.Evaluate(timer / duration);

            pos.x = Mathf.Lerp(from.position.x, to.position.x, progress);
            pos.y = Mathf.Lerp(from.position.y, to.position.y, progress);
            scl.x = Mathf.Lerp(from.scale.x, to.scale.x, progress);
            scl.y = Mathf.Lerp(from.scale.y, to.scale.y, progress);
            // LerpAngle takes the shorter way round: from 350 to 10 it passes through 0, covering
            // 20 degrees rather than 340.
            rot.z = Mathf.LerpAngle(from.rotation, to.rotation, progress);

            gameObject.transform.localPosition = pos;
            gameObject.transform.localScale = scl;
            gameObject.transform.localRotation = Quaternion.Euler(rot);

            yield return null;
            timer += Time.deltaTime;
        }

        // Snaps to the exact target, since the last frame's progress usually falls short of 1.
        pos.x = to.position.x;
        pos.y = to.position.y;
        scl.x = to.scale.x;
        scl.y = to.scale.y;
        rot.z = to.rotation;

        gameObject.transform.localPosition = pos;
        gameObject.transform.localScale = scl;
        gameObject.transform.localRotation = Quaternion.Euler(rot);
    }
}
