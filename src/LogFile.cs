/*
 * Writes timestamped log lines to a file whose name carries a counter stored in PlayerPrefs. When
 * the spec flag isLogFileModeDynamicWrite is set, each line is appended to the file at once;
 * otherwise lines are buffered until CloseFile rewrites the file with the whole buffer. On first
 * access the singleton chooses the path and, in dynamic mode, empties the file.
 */
using System.Collections.Generic;
using System.IO;
using System;

using UnityEngine;



public class LogFile
{
	private string mLogPath;
	private List<string> mLogList;

	#region 싱글톤 인스턴스 
	private static LogFile mInstance = null;
	public static LogFile instance
	{
		get
		{
			if (mInstance == null)
			{
				mInstance = new LogFile();
				mInstance.InitLogFile();
			}
			return mInstance;
		}
	}
	#endregion

	private void InitLogFile()
	{
		if (!Glocalization.instance.spec.isLogFileModeDynamicWrite)
		{
			// The list is created only in buffered mode, so in dynamic mode it stays null and
			// CloseFile returns before reading it.
			mLogList = new List<string>();
		}

		PathForPlatform();

		OpenFile();
	}

	//	로그 파일에 로그 한 줄 작성
	public void WriteLog(string log)
	{
		string writerLog = string.Format("{0:MM-dd HH:mm:ss.fff} ", System.DateTime.Now) + log;

		if (Glocalization.instance.spec.isLogFileModeDynamicWrite)
		{
			FileStream logfile = new FileStream(mLogPath, System.IO.FileMode.Append, FileAccess.Write);
			StreamWriter streamWriter = new StreamWriter(logfile);
			streamWriter.WriteLine(writerLog);
			streamWriter.Close();
			logfile.Close();

			return;
		}

		mLogList.Add(writerLog);
	}

	public void OpenFile()
	{
		if (!Glocalization.instance.spec.isLogFileModeDynamicWrite)
			return;

		FileStream logfile = new FileStream(mLogPath, FileMode.Create, FileAccess.Write);
		StreamWriter streamWriter = new StreamWriter(logfile);
		streamWriter.Close();
		logfile.Close();
	}

	public void CloseFile()
	{
		if (Glocalization.instance.spec.isLogFileModeDynamicWrite)
			return;

		FileStream logfile = new FileStream(mLogPath, FileMode.Create, FileAccess.Write);
		StreamWriter streamWriter = new StreamWriter(logfile);

		for (int i = 0; i < mLogList.Count; ++i)
		{
			streamWriter.WriteLine(mLogList[i]);
		}

		streamWriter.Close();
		logfile.Close();

		return;
	}

	/// 플랫폼에 따른 Path 지정
	public void PathForPlatform()
	{
		int login = PlayerPrefs.GetInt("GoGoLogin", 0);
		string fn = string.Format ("GoGoGoLog_{0}.txt", login);

		if (Application.platform == RuntimePlatform.Android
            || Application.platform == RuntimePlatform.IPhonePlayer)
		{
			string appdata = Application.persistentDataPath;
			// Cuts off the last path segment, so the file goes into the parent folder; for
			// example, "/a/b/files" becomes "/a/b".
			appdata = appdata.Substring(0, appdata.LastIndexOf('/'));
			mLogPath = Path.Combine (appdata, fn);
		}
		else
		{
			string appdata = Application.dataPath;
			appdata = appdata.Substring(0, appdata.LastIndexOf('/'));
			mLogPath = Path.Combine (appdata, fn);
		}

		// Advances the counter so the next path uses a new name; the first run writes
		// GoGoGoLog_0.txt.
		PlayerPrefs.SetInt("GoGoLogin", login + 1);
	}
}
