/*
 * Replaces the placeholders in its text with the user's names once at Start, then lets ReplaceJosa
 * adjust the Korean particles.
 */
using UnityEngine;
using UnityEngine.UI;

public class DiaryTextJosa : MonoBehaviour {

    [SerializeField]
    private Text text;
    
    void Start()
    {
        string tempStr = text.text;
        
        // The trailing space in the first placeholder is consumed, so Full Name becomes the two
        // name parts joined with no space. Names go in before ReplaceJosa so the particles are
        // chosen for the real names.
        tempStr = tempStr.Replace("Full ", UserData.UserName_1);
        tempStr = tempStr.Replace("Name", UserData.UserName_2);
        tempStr = Myevan.Korean.ReplaceJosa(tempStr);
        text.text = tempStr;
    }
}
