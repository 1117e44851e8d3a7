/*
 * Holds per-character layout data and builds sprite names for each part of a character. Awake
 * fills a list of CharacterForm entries, one per named character, which GetCharacterForm searches
 * by type. The name builders pair a fixed prefix per type (Heroine g1, Girl_1 g2, Girl_2 g3, boys
 * b1 to b5) with a number: the saved costume from UserData, a costume passed in, or an eye type.
 * Types without hair sprites get null from the hair builders and false from IsUseHair.
 */
using System.Collections.Generic;
using UnityEngine;

public class CharacterDatabase : Singleton<CharacterDatabase> {
    List<CharacterForm> forms = new List<CharacterForm>();

    /// <summary>
    /// Shared offset given to both Girl_1 and Girl_2.
    /// </summary>
    Vector2 girlPos = new Vector2(0, -190);
    /// <summary>
    /// Scale shared by Boy_2 to Boy_4; Boy_5 builds its own vector with the same values.
    /// </summary>
    Vector3 boyScale = new Vector3(0.95f, 0.95f, 0.95f);

    /// <summary>
    /// Fills the table once at Awake, so lookups before then find nothing. Arguments follow the
    /// CharacterForm order: type, body position, face, hair, eyebrow, scale, offset.
    /// </summary>
    void Awake() {
        var form = new CharacterForm(CharacterType.Heroine, Vector2.zero, new Vector2(129, 1184), new Vector2(93, 1248), new Vector2(149, 1124), Vector3.one, new Vector2(-15, -200));
        forms.Add(form);

        form = new CharacterForm(CharacterType.Boy_1, Vector2.zero, new Vector2(100, 1281), new Vector2(67, 1311), new Vector2(87, 1345), Vector3.one, new Vector2(0, -240));
        forms.Add(form);

        form = new CharacterForm(CharacterType.Boy_2, Vector2.zero, new Vector2(111, 1339), new Vector2(70, 1432), new Vector2(121, 1318), boyScale, new Vector2(0, -230));
        forms.Add(form);

        form = new CharacterForm(CharacterType.Boy_3, Vector2.zero, new Vector2(105, 1386), new Vector2(91, 1422), new Vector2(121, 1317), boyScale, new Vector2(0, -230));
        forms.Add(form);

        form = new CharacterForm(CharacterType.Boy_4, Vector2.zero, new Vector2(102, 1405), new Vector2(70, 1453), new Vector2(105, 1385), boyScale, new Vector2(0, -230));
        forms.Add(form);

        // Boy_5 and both girls get a zero hair position, matching the types for which IsUseHair is
        // false and GetHair returns null.
        form = new CharacterForm(CharacterType.Boy_5, Vector2.zero, new Vector2(109, 1420), Vector2.zero, new Vector2(149, 1345), new Vector3(0.95f, 0.95f, 0.95f), new Vector2(0, -280));
        forms.Add(form);

        form = new CharacterForm(CharacterType.Girl_1, Vector2.zero, new Vector2(51, 1203), Vector2.zero, new Vector2(70, 1128), Vector3.one, girlPos);
        forms.Add(form);

        form = new CharacterForm(CharacterType.Girl_2, Vector2.zero, new Vector2(123, 1201), Vector2.zero, new Vector2(165, 1132), Vector3.one, girlPos);
        forms.Add(form);
    }

    /// <summary>
    /// Linear search returning the first form whose type matches; None or any type not added in
    /// Awake gives null.
    /// </summary>
    public CharacterForm GetCharacterForm(CharacterType type) {
        for (int i = 0; i < forms.Count; i++) {
            if (forms[i].type == type) {
                return forms[i];
            }
        }

        return null;
    }

    /// <summary>
    /// True only for Heroine and Boy_1 to Boy_4; every other value, including None, falls through
    /// to false.
    /// </summary>
    public bool IsUseHair(CharacterType _type) {
        switch (_type) {
            case CharacterType.Heroine:
            case CharacterType.Boy_1:
            case CharacterType.Boy_2:
            case CharacterType.Boy_3:
            case CharacterType.Boy_4:
                return true;

            case CharacterType.Boy_5:
            case CharacterType.Girl_1:
            case CharacterType.Girl_2:
                return false;
        }
        return false;
    }

    /// <summary>
    /// Inverted membership test: the eight named characters return false, and any other enum value,
    /// None included, returns true.
    /// </summary>
    public bool IsExtra(CharacterType _type) {
        switch (_type) {
            case CharacterType.Heroine:
            case CharacterType.Boy_1:
            case CharacterType.Boy_2:
            case CharacterType.Boy_3:
            case CharacterType.Boy_4:
            case CharacterType.Boy_5:
            case CharacterType.Girl_1:
            case CharacterType.Girl_2:
                return false;
        }
        return true;
    }

    /// <summary>
    /// Builds the body sprite name from the saved costume: Heroine reads UserData.Heroine_Costume,
    /// Boy_1 to Boy_4 read UserData.BoyCostume for their own type, and the costume enum's integer
    /// value becomes the suffix. Boy_5 and both girls have a single body with no suffix; other
    /// types give null. For example, Boy_2 with a saved costume whose value is 3 gives b2_body_3.
    /// </summary>
    public string GetBody(CharacterType _type) {
        switch (_type) {
            case CharacterType.Heroine:
                return $"g1_body_{(int)UserData.Heroine_Costume}";
            case CharacterType.Boy_1:
                return $"b1_body_{(int)UserData.BoyCostume(CharacterType.Boy_1)}";
            case CharacterType.Boy_2:
                return $"b2_body_{(int)UserData.BoyCostume(CharacterType.Boy_2)}";
            case CharacterType.Boy_3:
                return $"b3_body_{(int)UserData.BoyCostume(CharacterType.Boy_3)}";
            case CharacterType.Boy_4:
                return $"b4_body_{(int)UserData.BoyCostume(CharacterType.Boy_4)}";
            case CharacterType.Boy_5:
                return $"b5_body";
            case CharacterType.Girl_1:
                return $"g2_body";
            case CharacterType.Girl_2:
                return $"g3_body";
        }
        return null;
    }

    /// <summary>
    /// Same naming as the overload above, but the costume comes from the caller instead of saved
    /// data, so any costume can be named without changing UserData; the costume is ignored for
    /// Boy_5 and the girls.
    /// </summary>
    public string GetBody(CharacterType _type, CharacterCostumeType _cosType) {
        switch (_type) {
            case CharacterType.Heroine:
                return $"g1_body_{(int)_cosType}";
            case CharacterType.Boy_1:
                return $"b1_body_{(int)_cosType}";
            case CharacterType.Boy_2:
                return $"b2_body_{(int)_cosType}";
            case CharacterType.Boy_3:
                return $"b3_body_{(int)_cosType}";
            case CharacterType.Boy_4:
                return $"b4_body_{(int)_cosType}";
            case CharacterType.Boy_5:
                return $"b5_body";
            case CharacterType.Girl_1:
                return $"g2_body";
            case CharacterType.Girl_2:
                return $"g3_body";
        }
        return null;
    }

    /// <summary>
    /// Hair names for the boys use UserData.BoyAccCostume rather than BoyCostume, so hair can
    /// differ from the body's costume, while the heroine uses Heroine_Costume for both body and
    /// hair. Boy_5, the girls and None have no hair and return null.
    /// </summary>
    public string GetHair(CharacterType _type) {
        switch (_type) {
            case CharacterType.Heroine:
                return $"g1_hair_{(int)UserData.Heroine_Costume}";
            case CharacterType.Boy_1:
                return $"b1_hair_{(int)UserData.BoyAccCostume(_type)}";
            case CharacterType.Boy_2:
                return $"b2_hair_{(int)UserData.BoyAccCostume(_type)}";
            case CharacterType.Boy_3:
                return $"b3_hair_{(int)UserData.BoyAccCostume(_type)}";
            case CharacterType.Boy_4:
                return $"b4_hair_{(int)UserData.BoyAccCostume(_type)}";
            case CharacterType.Boy_5:
                return null;
            case CharacterType.Girl_1:
                return null;
            case CharacterType.Girl_2:
                return null;
            case CharacterType.None:
                return null;
        }
        return null;
    }

    /// <summary>
    /// Caller-chosen costume version of GetHair; the integer value of the costume enum becomes the
    /// suffix, and the hairless types still return null.
    /// </summary>
    public string GetHair(CharacterType _type, CharacterCostumeType _cosType) {
        switch (_type) {
            case CharacterType.Heroine:
                return $"g1_hair_{(int)_cosType}";
            case CharacterType.Boy_1:
                return $"b1_hair_{(int)_cosType}";
            case CharacterType.Boy_2:
                return $"b2_hair_{(int)_cosType}";
            case CharacterType.Boy_3:
                return $"b3_hair_{(int)_cosType}";
            case CharacterType.Boy_4:
                return $"b4_hair_{(int)_cosType}";
            case CharacterType.Boy_5:
                return null;
            case CharacterType.Girl_1:
                return null;
            case CharacterType.Girl_2:
                return null;
            case CharacterType.None:
                return null;
        }
        return null;
    }

    /// <summary>
    /// Appends eyeType unchecked to the type's prefix, so Girl_1 with eyeType 2 gives g2_face_2;
    /// every named type has faces, so only None and unlisted values give null.
    /// </summary>
    public string GetFace(CharacterType _type, int eyeType) {
        switch (_type) {
            case CharacterType.Heroine:
                return $"g1_face_{eyeType}";
            case CharacterType.Boy_1:
                return $"b1_face_{eyeType}";
            case CharacterType.Boy_2:
                return $"b2_face_{eyeType}";
            case CharacterType.Boy_3:
                return $"b3_face_{eyeType}";
            case CharacterType.Boy_4:
                return $"b4_face_{eyeType}";
            case CharacterType.Boy_5:
                return $"b5_face_{eyeType}";
            case CharacterType.Girl_1:
                return $"g2_face_{eyeType}";
            case CharacterType.Girl_2:
                return $"g3_face_{eyeType}";
            case CharacterType.None:
                return null;
        }
        return null;
    }

    /// <summary>
    /// Same prefix and numbering as GetFace, producing eyebrow names such as b3_eyebrow_1 for Boy_3
    /// with eyeType 1.
    /// </summary>
    public string GetEyeblow(CharacterType _type, int eyeType) {
        switch (_type) {
            case CharacterType.Heroine:
                return $"g1_eyebrow_{eyeType}";
            case CharacterType.Boy_1:
                return $"b1_eyebrow_{eyeType}";
            case CharacterType.Boy_2:
                return $"b2_eyebrow_{eyeType}";
            case CharacterType.Boy_3:
                return $"b3_eyebrow_{eyeType}";
            case CharacterType.Boy_4:
                return $"b4_eyebrow_{eyeType}";
            case CharacterType.Boy_5:
                return $"b5_eyebrow_{eyeType}";
            case CharacterType.Girl_1:
                return $"g2_eyebrow_{eyeType}";
            case CharacterType.Girl_2:
                return $"g3_eyebrow_{eyeType}";
            case CharacterType.None:
                return null;
        }
        return null;
    }
}

/// <summary>
/// Layout record for one character: positions for body, face, hair and eyebrow parts, a scale and
/// an offset, set once through the constructor.
/// </summary>
public class CharacterForm {
    public CharacterType type;
    public Vector2 bodyPos;
    public Vector2 facePos;
    public Vector2 hairPos;
    public Vector2 eyeBlowPos;
    public Vector3 scale;
    public Vector2 offset;

    public CharacterForm(CharacterType _type, Vector2 _bodyPos, Vector2 _facePos, Vector2 _hairPos, Vector2 _eyeBlowPos, Vector3 _scale, Vector2 _offset) {
        type = _type;
        bodyPos = _bodyPos;
        facePos = _facePos;
        hairPos = _hairPos;
        eyeBlowPos = _eyeBlowPos;
        scale = _scale;
        offset = _offset;
    }

}
