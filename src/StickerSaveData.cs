/*
 * Holds one placed sticker's data, which StickerArea stores as five '/'-separated fields.
 */
using UnityEngine;

public class StickerSaveData
{
    public int stickerIdx;
    public int idx;
    public int characterType;
    public float x;
    public float y;
}
