/*
 * Static helpers for packed bit flags, little-endian integer packing in byte arrays, zero-padded
 * number strings and date offsets. Callers must supply arrays large enough for the index used,
 * since no helper checks bounds.
 */
using System;
using UnityEngine;
using DG.Tweening;

public class AliMain
{
    /// <summary>
    /// Bit no lives in element no / 32 at position no % 32, lowest bit first; for example, no = 37
    /// reads bit 5 of element 1. The byte overloads use 8 in place of 32.
    /// </summary>
    public static bool GetBitArray(int[] arrayData,int no)
    {
        if(((arrayData[no / 32] >> (no % 32)) & 1) == 1) {
            return true;
        }
        else {
            return false;
        }
    }

    public static bool GetBitArray(byte[] arrayData,int no)
    {
        if(((arrayData[no / 8] >> (no % 8)) & 1) == 1) {
            return true;
        }
        else {
            return false;
        }
    }

    public static void SetBitArray(int[] arrayData,int no)
    {
        arrayData[no / 32] |= (1 << (no % 32));
    }

    public static void SetBitArray(byte[] arrayData,int no)
    {
        arrayData[no / 8] |= (byte)(1 << (no % 8));
    }

    public static void UnsetBitArray(int[] arrayData,int no)
    {
        arrayData[no / 32] &= ~(1 << (no % 32));
    }

    public static void UnsetBitArray(byte[] arrayData,int no)
    {
        arrayData[no / 8] &= (byte)~(1 << (no % 8));
    }

    /// <summary>
    /// Writes four bytes, lowest first: 0x12345678 becomes 78 56 34 12 starting at bin_no.
    /// GetByteToInt reads them back.
    /// </summary>
    public static void SetByteFromInt(byte[] bin,int set,int bin_no = 0)
    {
        for(int i = 0;i <= 3;i++) {
            bin[bin_no + i] = (byte)((set >> (i * 8)) & 0xFF);
        }
    }

    public static int GetByteToInt(byte[] bin,int bin_no = 0)
    {
        int get = 0;

        for(int i = 0;i <= 3;i++) {
            get |= (bin[bin_no + i] << (i * 8));
        }

        return get;
    }

    /// <summary>
    /// The three-byte and two-byte reads are not sign-extended, so their results range from 0 to
    /// 16777215 and from 0 to 65535.
    /// </summary>
    public static int GetByteTo3Byte(byte[] bin,int bin_no = 0)
    {
        int get = 0;

        for(int i = 0;i <= 2;i++) {
            get |= (bin[bin_no + i] << (i * 8));
        }

        return get;
    }

    public static int GetByteToShort(byte[] bin,int bin_no = 0)
    {
        int get = 0;

        for(int i = 0;i <= 1;i++) {
            get |= (bin[bin_no + i] << (i * 8));
        }

        return get;
    }

    /// <summary>
    /// Pads to zero digits and clamps to the largest value that fits. num 7 with zero 3 builds
    /// "0007" and keeps "007"; num 1234 is clamped to 999 and gives "999". Convert.ToString accepts
    /// only radix 2, 8, 10 or 16, and zero 0 returns an empty string.
    /// </summary>
    public static string AliNumberString(int num,int zero,int radix = 10)
    {
        string str = string.Empty;

        int maxNumber = 0;
        for(int i = 0;i < zero;i++) {
            str += "0";
            maxNumber = (maxNumber * radix) + (radix - 1);
        }

        if(num > maxNumber) {
            num = maxNumber;
        }

        str += Convert.ToString(num,radix);

        return str.Substring(str.Length - zero,zero);
    }

    public static DateTime AliAddDays(DateTime t,int d)
    {
        return t.AddDays(d);
    }
}
