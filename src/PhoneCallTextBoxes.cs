/*
 * Routes each phone call line to the left or right box by speaker name. The previous speaker
 * decides what happens to the other box.
 */
using UnityEngine;
using UnityEngine.UI;

public class PhoneCallTextBoxes : MonoBehaviour {

    public PhoneCallTextBox left;
    public PhoneCallTextBox right;

    string currentName = string.Empty;

    public void ExecuteCommand(string _name, string _stringValue)
    {
        if(_name == "Left") {

            // The same speaker twice in a row fades the other box out. A change of speaker keeps
            // the previous box on screen, tinted white at 0.8 alpha.
            if (currentName == "Left") {

                right.OffBox();
                left.ChangeMent(_stringValue);
            }
            else if (currentName == string.Empty) {
                left.ChangeMent(_stringValue);
            }
            else {
                left.ChangeMent(_stringValue);

                right.ColorChange(Color.white, true);
            }
        }
        else if (_name == "Right") {

            if (currentName == "Right") {
                left.OffBox();
                right.ChangeMent(_stringValue);
            }
            else if (currentName == string.Empty) {

                right.ChangeMent(_stringValue);
            }
            else {
                right.ChangeMent(_stringValue);
                left.ColorChange(Color.white, true);
            }
        }

        currentName = _name;
    }


    /// <summary>
    /// Fades both boxes but leaves currentName set, so the next line is still compared with the
    /// last speaker.
    /// </summary>
    public void CleanBox() {

        left.OffBox();
        right.OffBox();
    }
}
