/*
 * Static helpers for building colors from hex strings or 0-255 channels and for shuffling a list
 * in place.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class CommonFunc : Singleton<CommonFunc> {
    /// <summary>
    /// Reads two hex digits per channel in RGBA order; with six digits alpha keeps its default of
    /// 255, so 00FF00 gives opaque green. The string must have an even length of at most eight
    /// digits, otherwise the indexing throws.
    /// </summary>
    public static Color GetColor(string value) {
        float[] rgba = { 255, 255, 255, 255 };
        int count = 0;

        for (int i = 0; i < value.Length; i += 2) {
            rgba[count] = Convert.ToInt32(value[i].ToString() + value[i + 1].ToString(), 16);
            count++;
        }

        for (int i = 0; i < rgba.Length; i++) {
            rgba[i] = rgba[i] / 255.0f;
        }

        return new Color(rgba[0], rgba[1], rgba[2], rgba[3]);
    }

    public static Color GetColor(int red, int green, int blue, int alpha = 255) {
        float colorR = red / 255.0f;
        float colorG = green / 255.0f;
        float colorB = blue / 255.0f;
        float colorA = alpha / 255.0f;

        return new Color(colorR, colorG, colorB, colorA);
    }

    public void Error(string str) {
        
    }

    public static void BraravoDebug(string str) {
    }

    /// <summary>
    /// Does 2*Count random swaps of two indices, which may coincide; an empty list skips the loop.
    /// </summary>
    public static void ShuffleList<T>(List<T> list) {
        int randomIndex = 0;
        for (int i = 0; i < list.Count * 2; i++) {
            randomIndex = UnityEngine.Random.Range(0, list.Count);
            int swapIndex = UnityEngine.Random.Range(0, list.Count);
            var temp = list[randomIndex];
            list[randomIndex] = list[swapIndex];
            list[swapIndex] = temp;
        }
    }
}
