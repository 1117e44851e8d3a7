/*
 * Keeps a pool of the child TextBoxes. PushBox moves one from the waiting stack into the active
 * list and shows it. OffBoxes returns every active box to the stack, newest first, with a
 * fade-out. OffNowBoxes does the same but clears each box at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TextBoxes : MonoBehaviour
{
    public Stack<TextBox> waitBoxes = new Stack<TextBox>();
    public List<TextBox> activeBoxes = new List<TextBox>();

    public int activeBoxesCount { get { return activeBoxes.Count; } }

    private void Awake()
    {
        TextBox[] boxes = GetComponentsInChildren<TextBox>();
        for (int a = 0; a < boxes.Length; ++a)
        {
            waitBoxes.Push(boxes[a]);
        }
    }

    public void PushBox(string _command, string _stringValue, bool _isRight = false)
    {
        // When the pool is empty the request is dropped silently.
        if (waitBoxes.Count < 1) return;

        activeBoxes.Add(waitBoxes.Pop());
        activeBoxes[activeBoxes.Count - 1].SetBox(_command, _stringValue, _isRight);
    }

    public void OffBoxes()
    {
        int tempCount = activeBoxes.Count;

        // Each pass handles the current last box, so the loop count is fixed before removing
        // starts. Three active boxes take three passes.
        for (int a = tempCount; a > 0; --a)
        {
            activeBoxes[activeBoxes.Count - 1].ResetBox();
            // A box goes back into the pool while it is still fading out. If it is reused before
            // the fade ends, SetBox stops that fade, so ResetValue does not clear the new box.
            waitBoxes.Push(activeBoxes[activeBoxes.Count - 1]);
            activeBoxes.Remove(activeBoxes[activeBoxes.Count - 1]);
        }
    }

    public void OffNowBoxes()
    {
        int tempCount = activeBoxes.Count;

        for (int a = tempCount; a > 0; --a)
        {
            activeBoxes[activeBoxes.Count - 1].ResetValue();
            waitBoxes.Push(activeBoxes[activeBoxes.Count - 1]);
            activeBoxes.Remove(activeBoxes[activeBoxes.Count - 1]);
        }
    }
}
