/*
 * Stages up to three characters in left, center and right slots, drawing CharacterAnimator objects
 * from a pool of child animators and returning them when they leave. Execute takes one command
 * string per slot and stores the requested types in nextType. It compares them with the types on
 * screen in currentType, and for each slot keeps, moves, swaps, brings in or sends out an
 * animator. It then copies nextType into currentType. Each movement raises animationTime through
 * SetAnimationTime, so a caller can read the longest wait and clear it with ResetAnimationTime
 * before the next command.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Must sit on a parent of the CharacterAnimator objects, since Awake fills its lists from its
/// children.
/// </summary>
public class AnimationController : MonoBehaviour
{
    /// <summary>
    /// All child animators, pooled or active; IsMoveCharacter checks movement across this whole
    /// set.
    /// </summary>
    public List<CharacterAnimator> character;
    /// <summary>
    /// Pool of off-screen animators. PushWaitCharacter adds at the front and PushActiveCharacter
    /// takes from the back, so the animator that has waited longest is reused first.
    /// </summary>
    public List<CharacterAnimator> waitCharacter;
    /// <summary>
    /// Animators on screen; GetCharacter finds one here by its chaType.
    /// </summary>
    public List<CharacterAnimator> activeCharacter;
    /// <summary>
    /// Index 0 is left, 1 center, 2 right. Execute updates it only after all three slots are
    /// handled, so every slot decision sees the layout from before the command.
    /// </summary>
    public CharacterType[] currentType = new CharacterType[] { CharacterType.None, CharacterType.None, CharacterType.None };
    /// <summary>
    /// Filled for all three slots before any slot is handled, so the helpers can look ahead to
    /// where a character is going.
    /// </summary>
    public CharacterType[] nextType = new CharacterType[] { CharacterType.None, CharacterType.None, CharacterType.None };
    /// <summary>
    /// Longest wait requested since the last ResetAnimationTime; SetAnimationTime never lowers it.
    /// </summary>
    public float animationTime = 0;
    /// <summary>
    /// Separator between the type code and the face code in a slot command such as "3_2".
    /// </summary>
    char[] split = new char[] { '_' };
    Color gray = new Color(0.6f, 0.6f, 0.6f); //Boy3(남자물감)

    /// <summary>
    /// Base duration passed to SetAnimationTime; Awake lowers it to 1.15.
    /// </summary>
    float speed = 1.5f;

    public bool isUseAnimation
    {
        get
        {
            bool check = false;
            for (int i = 0; i < activeCharacter.Count; i++)
            {
                check = activeCharacter[i].isMove;
            }            
            return check;
        }
    }
    void Awake()
    {
        character = new List<CharacterAnimator>(GetComponentsInChildren<CharacterAnimator>());
        // Both lists start with the same children, so every animator begins in the pool and none
        // is active.
        waitCharacter = new List<CharacterAnimator>(GetComponentsInChildren<CharacterAnimator>());
        activeCharacter = new List<CharacterAnimator>();
        // 1.5 - 0.35 leaves speed at 1.15, so a wait of speed * 2 is 2.3.
        speed -= 0.35f;
    }

    /// <summary>
    /// Stops iTween on the pooled animators and their children; active animators keep their tweens.
    /// </summary>
    public void AllItweenStop()
    {
        for (int i = 0; i < waitCharacter.Count; i++)
        {
            iTween.Stop(waitCharacter[i].gameObject, true);
        }
    }

    /// <summary>
    /// Calls CompleteFunc on every animator in the pool; active animators are not touched.
    /// </summary>
    public void WaitCharacterStop()
    {
        for (int i = 0; i < waitCharacter.Count; i++)
        {
            waitCharacter[i].CompleteFunc();
        }
    }

    /// <summary>
    /// True if any animator in the full list, pooled or active, is moving; Execute uses this to
    /// choose between its two replace paths.
    /// </summary>
    public bool IsMoveCharacter()
    {
        bool check = false;
        for (int i = 0; i < character.Count; i++)
        {
            if (character[i].isMove)
                check = true;
        }
        return check;
    }

    /// <summary>
    /// Compares the name with each name from Strings in turn; a null or unmatched name gives None.
    /// The resulting type is passed to every active animator, not only to the matching one.
    /// </summary>
    public void SetSpeaker(string _name)
    {
        CharacterType type;

        if (_name == null)
            type = CharacterType.None;
        else if (_name.CompareTo(Strings.GetCharacterName(CharacterType.Heroine)) == 0)
            type = CharacterType.Heroine;
        else if (_name.CompareTo(Strings.Boy1_Name) == 0)
            type = CharacterType.Boy_1;
        else if (_name.CompareTo(Strings.Boy2_Name) == 0)
            type = CharacterType.Boy_2;
        else if (_name.CompareTo(Strings.Boy3_Name) == 0)
            type = CharacterType.Boy_3;
        else if (_name.CompareTo(Strings.Boy4_Name) == 0)
            type = CharacterType.Boy_4;
        else if (_name.CompareTo(Strings.Boy5_Name) == 0)
            type = CharacterType.Boy_5;
        else if (_name.CompareTo(Strings.Girl1_Name) == 0)
            type = CharacterType.Girl_1;
        else if (_name.CompareTo(Strings.Girl2_Name) == 0)
            type = CharacterType.Girl_2;
        else
            type = CharacterType.None;

        for (int i = 0; i < activeCharacter.Count; i++)
        {
            activeCharacter[i].character.ChageBodyColor(type);
        }
    }

    /// <summary>
    /// Each slot argument is null for an empty slot or "type_face" with two integer parts. Slots
    /// are handled left, then center, then right. A command with no '_' or a non-integer part
    /// throws out of the method, possibly after earlier slots have started moving, and then
    /// currentType is not updated.
    /// </summary>
    public void Execute(string _left, string _center, string _right, string _now, bool isZoom = false)
    {
        try
        {
            string[] leftDate = new string[0], centerDate = new string[0], rightDate = new string[0];

            if (_left == null)
                nextType[0] = CharacterType.None;
            else
            {
                // leftDate[0] is the type code and leftDate[1] the face code.
                leftDate = _left.Split(split);
                nextType[0] = (CharacterType)int.Parse(leftDate[0]);
            }

            if (_center == null)
                nextType[1] = CharacterType.None;
            else
            {
                centerDate = _center.Split(split);
                nextType[1] = (CharacterType)int.Parse(centerDate[0]);
            }

            if (_right == null)
                nextType[2] = CharacterType.None;
            else
            {
                rightDate = _right.Split(split);
                nextType[2] = (CharacterType)int.Parse(rightDate[0]);
            }

            // Face code per slot, empty for a null slot. GetDirectionArrNumber indexes it when a
            // character moves into another slot and needs that slot's face.
            string[] change = new string[]
                {_left == null ? string.Empty: leftDate[1],
                   _center == null ? string.Empty : centerDate[1],
                   _right == null ? string.Empty : rightDate[1] };


            //좌 : typeCode[0] 이 currentType[0]에 있으면 그 커맨드로 변경, 업으면 currentType[0]을 사라지게
            if (currentType[0] == nextType[0]) // 캐릭이 같을떄
            {
                // Same type before and after: a character already here only changes face. A call
                // of SetAnimationTime(0) cannot shorten a wait set by another slot, because the
                // time only rises.
                if (currentType[0] != CharacterType.None)
                {
                    GetCharacter(currentType[0]).character.ChangeFace(int.Parse(leftDate[1]));
                    SetAnimationTime(0); // 안움직이면 대기시간 없이 넘어가게
                }
            } // 현재 그룹이 바뀌어서 넘어왔을때
            else if (nextType[0] == CharacterType.None)
            {
                // The slot empties. For current [A, B, None] and next [None, A, None], A is
                // requested at center, so it moves Left to Center and takes the face in change[1].
                // Otherwise it slides out and goes back to the pool.
                if (CompareToNextCharacterType(currentType[0])) //다른데 그룹에 있으면
                {
                    GetCharacter(currentType[0]).MoveDirection(Direction.Left, GetDirection(currentType[0]), _now, 0, isZoom);
                    SetAnimationTime(speed);
                    GetCharacter(currentType[0]).character.ChangeFace(int.Parse(change[GetDirectionArrNumber(currentType[0])]));
                    
                }
                else
                {
                    CharacterAnimator ani = GetCharacter(currentType[0]);
                    ani.MoveDirection(Direction.Left, Direction.LeftOut, _now, 0, isZoom);

                    PushWaitCharacter(ani); // 사라진 캐릭터레어어 d
                    SetAnimationTime(speed);
                }
            } // 다음 커맨드가 현재 가리키고 있는 캐릭에 없을때
            else if (CompareToCurrentCharacterType(nextType[0]) == false)
            {
                // The new left character is not on screen anywhere. If the old occupant is
                // requested elsewhere, it moves there and a pooled animator enters from LeftOut,
                // set up from the whole _left command.
                if (CompareToNextCharacterType(currentType[0]))
                {
                    GetCharacter(currentType[0]).MoveDirection(Direction.Left, GetDirection(currentType[0]), _now, 0, isZoom);

                    CharacterAnimator ani = PushActiveCharacter();
                    ani.character.ChangeCharacter(_left);
                    ani.MoveDirection(Direction.LeftOut, Direction.Left, _now, 0, isZoom);

                    SetAnimationTime(speed);
                }
                else
                {
                    // GetCharacter returns null and logs when the slot was empty, which leads to
                    // the plain entry below.
                    CharacterAnimator ani = GetCharacter(currentType[0]);

                    if (ani != null)
                    {
                        // If any animator is already moving, the exit and the entry both get the
                        // literal "now" in place of _now and the wait is one speed. Otherwise they
                        // use _now and the wait is speed * 2, which is 2.3 after Awake. The
                        // entering animator gets 1 as the fourth argument, and the leaving one
                        // gets 0.
                        if (IsMoveCharacter())
                        {
                            ani.MoveDirection(Direction.Left, Direction.LeftOut, "now", 0, isZoom);
                            // The leaving animator goes to the front of the pool before
                            // PushActiveCharacter takes from the back, so it is not the one reused
                            // unless the pool was otherwise empty.
                            PushWaitCharacter(ani);
                            ani = null;
                            ani = PushActiveCharacter();
                            ani.character.ChangeCharacter(_left);
                            ani.MoveDirection(Direction.LeftOut, Direction.Left, "now", 1, isZoom);

                            SetAnimationTime(speed);
                        }
                        else
                        {
                            ani.MoveDirection(Direction.Left, Direction.LeftOut, _now, 0, isZoom);
                            PushWaitCharacter(ani);
                            ani = null;
                            ani = PushActiveCharacter();
                            ani.character.ChangeCharacter(_left);
                            ani.MoveDirection(Direction.LeftOut, Direction.Left, _now, 1, isZoom);

                            SetAnimationTime(speed * 2);
                        }
                    }
                    else
                    {
                        // The slot was empty, so there is only an entry, with a wait of one speed.
                        ani = PushActiveCharacter();
                        ani.character.ChangeCharacter(_left);
                        ani.MoveDirection(Direction.LeftOut, Direction.Left, _now, 0, isZoom);
                        SetAnimationTime(speed);

                    }
                }
            } // LEFT 다음, 현재 모다 잘가리켜
            else
            {
                // Reached when the next left character is already on screen in another slot (its
                // own slot moves it here); the current left occupant moves to its next slot, as in a
                // swap, or leaves.
                CharacterAnimator ani = GetCharacter(currentType[0]);
                // If the slot was empty, ani is null and nothing moves, but the wait below is
                // still raised.
                if (ani != null && CompareToNextCharacterType(currentType[0]))
                {
                    ani.MoveDirection(Direction.Left, GetDirection(currentType[0]), _now, 0, isZoom);
                    ani.character.ChangeFace(int.Parse(change[GetDirectionArrNumber(currentType[0])]));
                }
                else if (ani != null)
                {
                    ani.MoveDirection(Direction.Left, Direction.LeftOut, _now, 0, isZoom);
                    PushWaitCharacter(ani);
                }
                SetAnimationTime(speed);
            }
            //중
            if (currentType[1] == nextType[1])
            {
                // Center follows the same four cases as left, using Center and CenterOut as its
                // positions.
                if (currentType[1] != CharacterType.None)
                {
                    GetCharacter(currentType[1]).character.ChangeFace(int.Parse(centerDate[1]));
                    SetAnimationTime(0);    // 안움직이면 대기시간 없이 넘어가게
                }
            }
            else if (nextType[1] == CharacterType.None)
            {
                if (CompareToNextCharacterType(currentType[1]))
                {
                    GetCharacter(currentType[1]).MoveDirection(Direction.Center, GetDirection(currentType[1]), _now, 0, isZoom);
                    GetCharacter(currentType[1]).character.ChangeFace(int.Parse(change[GetDirectionArrNumber(currentType[1])]));
                    SetAnimationTime(speed);

                }
                else
                {
                    CharacterAnimator ani = GetCharacter(currentType[1]);
                    ani.MoveDirection(Direction.Center, Direction.CenterOut, _now, 0, isZoom);
                    PushWaitCharacter(ani);
                    SetAnimationTime(speed);

                }
            }
            else if (CompareToCurrentCharacterType(nextType[1]) == false)
            {
                if (CompareToNextCharacterType(currentType[1]))
                {
                    GetCharacter(currentType[1]).MoveDirection(Direction.Center, GetDirection(currentType[1]), _now, 0, isZoom);

                    CharacterAnimator ani = PushActiveCharacter();
                    ani.character.ChangeCharacter(_center);
                    ani.MoveDirection(Direction.CenterOut, Direction.Center, _now, 0, isZoom);
                    SetAnimationTime(speed);

                }
                else
                {
                    CharacterAnimator ani = GetCharacter(currentType[1]);
                    if (ani != null)
                    {

                        if (IsMoveCharacter())
                        {
                            // As on the left, the literal "now" is passed here while another
                            // animator is moving.
                            ani.MoveDirection(Direction.Center, Direction.CenterOut, "now", 0, isZoom);

                            PushWaitCharacter(ani);

                            ani = null;
                            ani = PushActiveCharacter();
                            ani.character.ChangeCharacter(_center);
                            ani.MoveDirection(Direction.CenterOut, Direction.Center, "now", 1, isZoom);
                            SetAnimationTime(speed);

                        }
                        else
                        {
                            ani.MoveDirection(Direction.Center, Direction.CenterOut, _now, 0, isZoom);
                            PushWaitCharacter(ani);

                            ani = null;
                            ani = PushActiveCharacter();
                            ani.character.ChangeCharacter(_center);
                            ani.MoveDirection(Direction.CenterOut, Direction.Center, _now, 1, isZoom);
                            SetAnimationTime(speed * 2);

                        }
                    }
                    else
                    {
                        ani = PushActiveCharacter();
                        ani.character.ChangeCharacter(_center);
                        ani.MoveDirection(Direction.CenterOut, Direction.Center, _now, 0, isZoom);
                        SetAnimationTime(speed);

                    }
                }
            }
            else
            {
                CharacterAnimator ani = GetCharacter(currentType[1]);
                if (ani != null && CompareToNextCharacterType(currentType[1]))
                {
                    ani.MoveDirection(Direction.Center, GetDirection(currentType[1]), _now, 0, isZoom);
                    ani.character.ChangeFace(int.Parse(change[GetDirectionArrNumber(currentType[1])]));
                    SetAnimationTime(speed);
                }
                else if (ani != null)
                {
                    ani.MoveDirection(Direction.Center, Direction.CenterOut, _now, 0, isZoom);
                    PushWaitCharacter(ani);
                    SetAnimationTime(speed);

                }
            }
            //우
            if (currentType[2] == nextType[2])
            {
                if (currentType[2] != CharacterType.None)
                {
                    GetCharacter(currentType[2]).character.ChangeFace(int.Parse(rightDate[1]));
                    SetAnimationTime(0);    // 안움직이면 대사 넘어가게
                }
            }
            else if (nextType[2] == CharacterType.None)
            {

                // Right follows the same cases, using Right and RightOut.
                if (CompareToNextCharacterType(currentType[2]))
                {
                    GetCharacter(currentType[2]).MoveDirection(Direction.Right, GetDirection(currentType[2]), _now, 0, isZoom);
                    GetCharacter(currentType[2]).character.ChangeFace(int.Parse(change[GetDirectionArrNumber(currentType[2])]));

                }
                else
                {
                    CharacterAnimator ani = GetCharacter(currentType[2]);
                    ani.MoveDirection(Direction.Right, Direction.RightOut, _now, 0, isZoom);
                    PushWaitCharacter(ani);
                }
                // In this case the wait is raised after both branches, not inside each one; the
                // resulting time is the same.
                SetAnimationTime(speed);

            }
            else if (CompareToCurrentCharacterType(nextType[2]) == false)
            {
                if (CompareToNextCharacterType(currentType[2]))
                {
                    GetCharacter(currentType[2]).MoveDirection(Direction.Right, GetDirection(currentType[2]), _now, 0, isZoom);

                    CharacterAnimator ani = PushActiveCharacter();
                    ani.character.ChangeCharacter(_right);
                    ani.MoveDirection(Direction.RightOut, Direction.Right, _now, 0, isZoom);
                    SetAnimationTime(speed);
                }
                else
                {
                    CharacterAnimator ani = GetCharacter(currentType[2]);
                    if (ani != null)
                    {
                        if (IsMoveCharacter())
                        {
                            ani.MoveDirection(Direction.Right, Direction.RightOut, "now", 0, isZoom);
                            PushWaitCharacter(ani);
                            ani = null;
                            ani = PushActiveCharacter();
                            ani.character.ChangeCharacter(_right);
                            ani.MoveDirection(Direction.RightOut, Direction.Right, "now", 1, isZoom);

                            SetAnimationTime(speed);
                        }
                        else
                        {
                            ani.MoveDirection(Direction.Right, Direction.RightOut, _now, 0, isZoom);
                            PushWaitCharacter(ani);
                            ani = null;
                            ani = PushActiveCharacter();
                            ani.character.ChangeCharacter(_right);
                            ani.MoveDirection(Direction.RightOut, Direction.Right, _now, 1, isZoom);

                            SetAnimationTime(speed * 2);
                        }
                    }
                    else
                    {
                        ani = PushActiveCharacter();
                        ani.character.ChangeCharacter(_right);
                        ani.MoveDirection(Direction.RightOut, Direction.Right, _now, 0, isZoom);

                        SetAnimationTime(speed);
                    }
                }
            }
            else
            {
                CharacterAnimator ani = GetCharacter(currentType[2]);
                // The old occupant either moves to its requested slot and takes that slot's face,
                // or leaves and returns to the pool.
                if (ani != null && CompareToNextCharacterType(currentType[2]))
                {
                    ani.MoveDirection(Direction.Right, GetDirection(currentType[2]), _now, 0, isZoom);
                    ani.character.ChangeFace(int.Parse(change[GetDirectionArrNumber(currentType[2])]));
                    SetAnimationTime(speed);
                }
                else if (ani != null)
                {
                    ani.MoveDirection(Direction.Right, Direction.RightOut, _now, 0, isZoom);
                    PushWaitCharacter(ani);
                    SetAnimationTime(speed);
                }
            }

            // Only now does the requested layout become current, so the next Execute compares
            // against it.
            for (int i = 0; i < 3; i++)
            {
                currentType[i] = nextType[i];
            }
        }
        catch (Exception)
        {
            throw;
        }
    }

    /// <summary>
    /// Linear search of the active list, where the first animator with a matching chaType wins. If
    /// none matches, it logs a debug message and returns null.
    /// </summary>
    CharacterAnimator GetCharacter(CharacterType _type)
    {
        for (int i = 0; i < activeCharacter.Count; i++)
            if (activeCharacter[i].chaType == _type)
                return activeCharacter[i];

        CommonFunc.BraravoDebug("활성화된 캐릭터중에 일치하는 타입을 가진 캐릭터가 존재하지 않습니다.");
        return null;
    }

    /// <summary>
    /// True if the type is requested in any slot of the next layout. None always gives false, so an
    /// empty slot never counts as going anywhere.
    /// </summary>
    bool CompareToNextCharacterType(CharacterType _type)
    {
        for (int i = 0; i < nextType.Length; i++)
            if (_type != CharacterType.None)
                if (_type == nextType[i])
                    return true;

        return false;
    }

    /// <summary>
    /// The same test against the layout from before the command; None always gives false.
    /// </summary>
    bool CompareToCurrentCharacterType(CharacterType _type)
    {
        for (int i = 0; i < currentType.Length; i++)
            if (_type != CharacterType.None)
                if (_type == currentType[i])
                    return true;

        return false;
    }

    /// <summary>
    /// Returns the first next slot holding the type, checked left, then center, then right. It
    /// returns LeftOut when the type is not requested; Execute calls it only after
    /// CompareToNextCharacterType is true.
    /// </summary>
    Direction GetDirection(CharacterType _type)
    {
        for (int i = 0; i < nextType.Length; i++)
        {
            if (_type == nextType[0])
                return Direction.Left;
            if (_type == nextType[1])
                return Direction.Center;
            if (_type == nextType[2])
                return Direction.Right;
        }
        return Direction.LeftOut;
    }
    /// <summary>
    /// Same search as GetDirection, but returns the slot index into change; for example, a type
    /// requested only at right gives 2. 999 means the type is not requested and would be out of
    /// range for change.
    /// </summary>
    int GetDirectionArrNumber(CharacterType _type)
    {
        for (int i = 0; i < nextType.Length; i++)
        {
            if (_type == nextType[0])
                return 0;
            if (_type == nextType[1])
                return 1;
            if (_type == nextType[2])
                return 2;
        }
        return 999;
    }

    /// <summary>
    /// Compares the type with the code before '_' in each non-null command, checking left, right,
    /// then center, and stops at the first match. A non-integer code throws.
    /// </summary>
    public bool CompareChaType(string _left, string _center, string _right, CharacterType _type)
    {

        if (_left != null)
        {
            if ((int)_type == CommandToInt(_left, 0))
                return true;
        }
        if (_right != null)
        {
            if ((int)_type == CommandToInt(_right, 0))
                return true;
        }
        if (_center != null)
        {
            if ((int)_type == CommandToInt(_center, 0))
                return true;
        }

        return false;
    }

    /// <summary>
    /// Moves the last pooled animator to the end of the active list and returns it. With an empty
    /// pool the index is -1 and the list indexer throws.
    /// </summary>
    public CharacterAnimator PushActiveCharacter()
    {
        activeCharacter.Add(waitCharacter[waitCharacter.Count - 1]);
        waitCharacter.Remove(waitCharacter[waitCharacter.Count - 1]);
        return activeCharacter[activeCharacter.Count - 1];
    }

    /// <summary>
    /// Front insertion keeps this animator from being reused before older pooled ones. List.Remove
    /// does nothing if the animator was not active.
    /// </summary>
    public void PushWaitCharacter(CharacterAnimator _characterAnimator)
    {
        waitCharacter.Insert(0, _characterAnimator);
        activeCharacter.Remove(_characterAnimator);
    }

    /// <summary>
    /// For "3_2", arrCount 0 gives 3 and 1 gives 2. A missing part or non-integer text throws.
    /// </summary>
    public int CommandToInt(string _command, int arrCount)
    {
        return int.Parse(_command.Split(split)[arrCount]);
    }

    /// <summary>
    /// Keeps the largest value: calls with 1.15, 0 and 2.3 leave animationTime at 2.3.
    /// </summary>
    public void SetAnimationTime(float _time)
    {
        if (_time >= animationTime)
            animationTime = _time;
    }

    /// <summary>
    /// Clears the wait so that the next command's SetAnimationTime calls start from zero.
    /// </summary>
    public void ResetAnimationTime()
    {
        animationTime = 0;
    }
}
