/*
 * Loads and saves whole text files through COM.GameEncoding and parses INI-style "[section]" and
 * "key = value" text held in a string. readProFileInt and readProFileFloat wrap readProFileString
 * and turn its null result into zero. The parser walks one running offset from section header to
 * key to value.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using UnityEngine;
using Common;


public class IniFile
{
    public IniFile() { }

    public static string readFile(string FilePath)
    {
        FileStream fileRead;
        // OpenOrCreate turns a missing path into a new empty file, so the read yields an empty
        // buffer.
        fileRead = new FileStream(FilePath, FileMode.OpenOrCreate, FileAccess.Read);
        fileRead.Seek(0, SeekOrigin.Begin);
        byte[] buffer = new byte[fileRead.Length];
        fileRead.Read(buffer, 0, (int)fileRead.Length);
        fileRead.Close();
        fileRead.Dispose();
        return COM.GameEncoding().GetString(buffer);
    }

    public static void writeFile(string FilePath, string data)
    {
        FileStream fileWrite;
        // Writing starts at offset 0 over any old bytes, so SetLength trims the rest; without it,
        // writing "xy" over "abcdef" would leave "xycdef".
        fileWrite = new FileStream(FilePath, FileMode.OpenOrCreate, FileAccess.ReadWrite);
        byte[] byData = COM.GameEncoding().GetBytes(data);
        fileWrite.Write(byData, 0, byData.Length);
        fileWrite.SetLength(byData.Length);
        fileWrite.Close();
        fileWrite.Dispose();
    }
    



    public static int readProFileInt(string file , string title , string key)
    {
        string str = readProFileString(file, title, key);
        if (str == null)
            return 0;
        // int.Parse uses the current culture and throws on text such as "1.5".
        return int.Parse(str);
    }

    public static float readProFileFloat(string file, string title, string key)
    {
        string str = readProFileString(file, title, key);
        if (str == null)
            return 0f;
        // InvariantCulture reads "1.5" as one and a half whatever the system's decimal separator
        // is.
        return float.Parse(str, System.Globalization.CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Scans the text for a "[title]" section and returns the trimmed value after "key =" up to the
    /// next '\r' or '\n', or null when the section, key or value is missing.
    /// </summary>
    public static string readProFileString(string file, string title, string key)
    {
        int startPos = 0;
        // Each pass handles one '['; if the name differs from title, or the key isn't followed by
        // spaces and '=', the scan moves on to the next '['.
        for(;;)
        {
            //先查找节
            int bigEnd = file.Length;
            startPos = file.IndexOf("[", startPos);
            if (startPos == -1)
                return null;


            //找出节头
            startPos += 1;
            int endPos = file.IndexOf("]", startPos);
            if (endPos == -1)
                return null;
            int len = endPos - startPos;
            if (len == 0)
                continue;//并非节
            char[] name = new char[len];
            file.CopyTo(startPos, name, 0, len);


            // bigEnd stops just before the next '[' so the key search stays inside this section;
            // with no later '[' it stays at the text length.
            int idx = file.IndexOf("[", startPos );
            if( idx != -1 )
                bigEnd = idx-1;

            //制定节，查找key
            if (new string(name) != title)
                continue;

            startPos = endPos + 1;

            // The key is a plain substring match, so its first occurrence in the section is used.
            startPos = file.IndexOf(key, startPos , bigEnd - startPos);
            if( startPos == -1 )
                return null;
            startPos += key.Length;

            //除掉空格
            string val = null;
            for (; ; )
            {
                char[] cs = file.ToCharArray(startPos, 1);
                if (cs[0] == ' ')
                    startPos += 1;
                else if (cs[0] == '=')
                {
                    // Example: "[a]\nk = 5\n" with title "a" and key "k" finds 'k' at 4, skips to
                    // '=' at 6 and copies indices 7 to 8, giving " 5", which is trimmed below to
                    // "5".
                    startPos += 1;
                    // Either '\r' or '\n' ends a value, so both line ending styles are read.
                    endPos = file.IndexOfAny(new char[] { '\r', '\n' }, startPos);
                    if (endPos == -1)
                    {
                        char[] valName = new char[bigEnd - startPos];
                        file.CopyTo(startPos, valName, 0, bigEnd - startPos);
                        val = new string(valName);
                    }
                    else
                    {
                        char[] valName = new char[endPos - startPos];
                        file.CopyTo(startPos, valName, 0, (endPos - startPos));
                        val = new string(valName);
                    }
                    break;
                }
                else
                    break;                 
            }

            if (val != null)
            {
                // An '=' directly followed by a line break counts as a missing value.
                if (val.Length == 0)
                    return null;

                //除掉值前面的空格
                int i = 0;
                // Strips leading spaces only; trailing spaces stay in the value.
                for (; ; )
                {
                    char[] cs = val.ToCharArray(i, 1);
                    if (cs[0] == ' ')
                        i += 1;
                    else
                    {
                        char[] valName = new char[val.Length - i];
                        val.CopyTo(i, valName, 0, (val.Length  - i));
                        val = new string(valName);
                        break;
                    }
                    // A value made only of spaces also returns null.
                    if( i >= val.Length )
                        return null;
                }
                return val;
            }
        }
    }
}
