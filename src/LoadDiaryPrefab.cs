/*
 * Instantiates one diary layout prefab at a time under a serialized RectTransform and replaces
 * whichever one was shown before. CreatePrefab destroys the current instance, then asks LoadPrefab
 * for a Resources path built from the character type's hash code and a per-character diary index.
 */
using UnityEngine;

public class LoadDiaryPrefab : MonoBehaviour
{
    [SerializeField]
    RectTransform rectTransform;

    GameObject currentDiaryPrefab;

    public void CreatePrefab(CharacterType _chaType, int _diaryNumber)
    {
        if (currentDiaryPrefab != null)
        {
            // Destroy only takes effect at the end of the frame, so the reference is cleared here
            // and then replaced by the new instance.
            Destroy(currentDiaryPrefab);
            currentDiaryPrefab = null;
        }
        currentDiaryPrefab = Instantiate(LoadPrefab(_chaType, _diaryNumber), rectTransform);
    }

    GameObject LoadPrefab(CharacterType _chaType, int _diaryNumber)
    {
        switch (_chaType)
        {
            case CharacterType.Heroine:
                // Heroine diaries are zero-based in the path, so diary number 1 loads suffix _0.
                return Resources.Load<GameObject>(string.Format("DiaryLayout/Diary{0}_{1}", _chaType.GetHashCode(), _diaryNumber - 1));
            case CharacterType.Boy_1:
            case CharacterType.Boy_2:
            case CharacterType.Boy_3:
            case CharacterType.Boy_4:
                // Boy_1 to Boy_4 offset the number by three, so diary 1 maps to suffix _4 and
                // diary 4 maps to suffix _7.
                int id = _diaryNumber + 3;

                if(id == 7)
                {
                    // Suffix 7 has two variants: _7_2 when EP_7_Selection is cleared for this
                    // character, and _7_1 otherwise.
                    if (Singleton<EpisodeManager>.Instance.GetEpisodeClear((int)EPISODE.EP_7_Selection, _chaType))
                    {
                        return Resources.Load<GameObject>(string.Format("DiaryLayout/Diary{0}_{1}_2", _chaType.GetHashCode(), id));
                    }
                    return Resources.Load<GameObject>(string.Format("DiaryLayout/Diary{0}_{1}_1", _chaType.GetHashCode(), id));
                }
                return Resources.Load<GameObject>(string.Format("DiaryLayout/Diary{0}_{1}", _chaType.GetHashCode(), id));
            case CharacterType.Boy_5:
                // Boy_5 uses the diary number unchanged.
                return Resources.Load<GameObject>(string.Format("DiaryLayout/Diary{0}_{1}", _chaType.GetHashCode(), _diaryNumber));
        }
        // Any other character type gets no prefab, and that null goes straight to Instantiate in
        // CreatePrefab.
        return null;
    }
}
