/*
 * Reads or writes a whole file on a background thread so the main thread can poll for completion.
 * Each call stores the path and buffer in fields, clears the end flag and starts a new worker,
 * which sets the flag when it finishes. One instance handles one operation at a time, because a
 * second call overwrites the shared fields.
 */
using System;
using UnityEngine;
using System.IO;
using System.Threading;

public class AliFile
{
    private Thread m_thread = null;
    /// <summary>
    /// Holds the bytes to write or the bytes read, and is set to null after a failed read or write.
    /// Checking GetData against null after IsEnd therefore tells whether the operation succeeded.
    /// </summary>
    private byte[] m_data = null;
    private string m_path = null;
    private bool m_end = false; 

	public AliFile()
    {
    }

	public void SaveFileData(string fileName, byte[] data)
    {
        string dataPath = Application.persistentDataPath;
        m_data = data;
        m_path = dataPath + "/" + fileName;
        m_end = false;

        m_thread = new Thread(new ThreadStart(this.FileWrite));

        m_thread.Start();
    }

    public void SaveAssetsFileData(string fileName, byte[] data)
    {
        // Same as SaveFileData, but the file goes under the temporary cache path instead of
        // persistent data.
        string dataPath = Application.temporaryCachePath;
        m_data = data;
        m_path = dataPath + "/" + fileName;
        m_end = false;

        m_thread = new Thread(new ThreadStart(this.FileWrite));

        m_thread.Start();
    }

	public void LoadFullPathFileData(string fileName) {
        m_path = fileName;
        m_end = false;

        m_thread = new Thread(new ThreadStart(this.FileRead));

        m_thread.Start();
    }

	/// <summary>
	/// Joins the directory and file name with '/', as the save methods do, so a save and a load
	/// under the same name refer to the same file.
	/// </summary>
	public void LoadFileData(string path,string fileName) {
        LoadFullPathFileData(path + "/" + fileName);
    }


	public void LoadFileData(string fileName)
    {
		LoadFileData(Application.persistentDataPath,fileName);
    }

    public void LoadAssetsFileData(string fileName)
    {
		LoadFileData(Application.temporaryCachePath,fileName);
    }

	public bool IsEnd() {
        return m_end;
    }

    public byte[] GetData()
    {
        return m_data;
    }

    private void FileWrite()
    {
        try {
            File.WriteAllBytes(m_path,m_data);
        }
        catch(Exception) {
            m_data = null;
        }

        m_end = true;
    }

    private void FileRead()
    {
        try {
            m_data = File.ReadAllBytes(m_path);
        }
        catch(Exception) {
            m_data = null;
        }
        
        m_end = true;
    }
}
