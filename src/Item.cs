/*
 * Pops an inserted item image through the Animator and closes it once the story line index reaches
 * the end recorded by ItemPopup. The state blocks a second popup until EndPopup has closed the
 * first.
 */
using UnityEngine;
using UnityEngine.UI;

public class Item : MonoBehaviour {

    enum State { NONE, POPUP }

    Animator anim;

    public Image item;

    State state = State.NONE;
    int endIdx = 9999;

    private void Awake() {
        anim = GetComponent<Animator>();
    }

    public void ItemPopup(string _command, int _currentIdx) {

        if (state == State.POPUP)
            return;

        var values = _command.Split(Values.split);
        state = State.POPUP;
        item.sprite = Resources.Load<Sprite>(string.Format("Insert/insert_{0}", values[0]));


        // The second part counts lines: at index 5 with a count of 2, EndPopup closes the item
        // from index 7.
        endIdx = _currentIdx + int.Parse(values[1]);

        CommonFunc.BraravoDebug("설정된 아이템 종료 인덱스 : " + endIdx);

        anim.SetTrigger("Popup");
    }

    public void EndPopup(int _currentIdx) {
        if(_currentIdx >= endIdx && state == State.POPUP) {

            state = State.NONE;
            endIdx = 9999;

            anim.SetTrigger("End");
        }
    }
}
