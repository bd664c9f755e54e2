/*
 * Holds the persisted settings and progress, and converts them to and from a fixed 33-byte buffer.
 * Version and bgNo are 4-byte little-endian ints at 0 and 4, followed by bgm at 8, se at 9, fps at
 * 10, the answer bits at 11, memoSave at 12 and the 20 flag bytes at 13 to 32. Writing and reading
 * must keep this same order.
 */
using UnityEngine;


public class SaveData 
{
    public int   version = 1000;
	public int   bgNo    = 1;
	public byte[] flag  = new byte[20];
    public bool bgm = true;
    public bool se = true;
    public int fps = 1;
    public bool answer1;
    public bool answer2;
    public byte memoSave;
    public SaveData()
    {

    }
    //セーブデータ初期化
    public void ResetSaveData()
    {
        bgNo = 1;
        for(int i=0;i<flag.Length;i++) {
            flag[i] = 0;
        }
    }

    //intを４バイトのデータに変換
    public static void SetByteFromInt(byte[] bin,int set,int bin_no = 0)
    {
        for (int i = 0; i < 4; i++)
        {
            // Low byte first, e.g. 1000 (0x3E8) becomes E8 03 00 00.
            bin[bin_no + i] = (byte)((set >> (i * 8)) & 0xff);
        }
    }

    //４バイトのデータをintに変換
    public static int SetByteToInt(byte[] bin,int bin_no = 0)
    {
        int set = 0;
        for (int i = 0; i < 4; i++)
        {
			// Bytes promote to int before shifting, so the fourth byte at shift 24 also restores
			// the sign.
			set |= (bin[bin_no + i] << (i * 8));
        }
        return set;
    }

    //セーブデータのバイト数を取得
    public static int SaveDataByteSize()
    {
        //4 + 4 + 20 + 5
        return 33;
    }

    //セーブデータをバイトデータに変換
    public static byte[] SaveDataToByte(SaveData data)
    {
        byte[] bin = new byte[SaveDataByteSize()];
        int pos = 0;
        SetByteFromInt(bin, data.version, 0);
        pos += 4;
        SetByteFromInt(bin, data.bgNo, pos);
        pos += 4;
        if(data.bgm)
        {
            bin[pos] = 1;
        }
        else
        {
            bin[pos] = 0;
        }
        pos++;
        if (data.se)
        {
            bin[pos] = 1;
        }
        else
        {
            bin[pos] = 0;
        }
        pos++;
        // Only the low 8 bits of fps are kept, e.g. 300 is stored as 44.
        bin[pos] = (byte)data.fps;
        pos++;
        bin[pos] = 0;
        if (data.answer1)
        {
            bin[pos] |= 0x01;
        }
        if (data.answer2)
        {
            bin[pos] |= 0x02;
        }
        pos++;

        bin[pos] = data.memoSave;
        pos++;

        for (int i = 0; i < data.flag.Length; i++)
        {
            bin[pos + i] = data.flag[i];
        }
        return bin;
    }

    //バイトデータをセーブデータに変換
    public static SaveData SaveDataFromByte(byte[] bin)
    {
        int pos = 0;
        int version;
        version = SetByteToInt(bin, 0);
        pos += 4;
        // The length check applies only to version 1000; a buffer with any other version is read
        // with the same layout and no length check. The version is not copied into the result,
        // which keeps its default of 1000.
        if (version == 1000 && bin.Length < SaveDataByteSize())
        {
            return null;
        }

        SaveData data = new SaveData();
        data.bgNo = SetByteToInt(bin, pos);
        pos += 4;
        if (bin[pos] != 0)
        {
            data.bgm = true;
        }
        else
        {
            data.bgm = false;
        }
        pos++;
        if (bin[pos] != 0)
        {
            data.se = true;
        }
        else
        {
            data.se = false;
        }
        pos++;
        data.fps = bin[pos];
        pos++;
        if((bin[pos] & 0x01) != 0)
        {
            data.answer1 = true;
        }

        if ((bin[pos] & 0x02) != 0)
        {
            data.answer2 = true;
        }
        pos++;

        data.memoSave = bin[pos];
        pos++;

        for (int i = 0; i < data.flag.Length; i++)
        {
            data.flag[i] = bin[pos + i];
        }
        return data;
    }
}
