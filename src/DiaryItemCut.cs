/*
 * Loads the insert sprite once at Start, so itemCutIdx 7 loads Insert/insert_7. Later changes to
 * the index do not update the image.
 */
using UnityEngine;
using UnityEngine.UI;


public class DiaryItemCut : MonoBehaviour
{
    [SerializeField]
    private Image itemImg;

    public int itemCutIdx;
    
    void Start()
    {
        itemImg.sprite = Resources.Load<Sprite>(string.Format("Insert/insert_{0}", itemCutIdx));       
    }
}
