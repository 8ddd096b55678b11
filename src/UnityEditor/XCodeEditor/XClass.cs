/*
 * Edits an existing text file by reading all of it, inserting or substituting text, and writing it
 * back. The constructor only stores the path and logs an error if the file is missing. Each edit
 * method reads the file again, so calls can be chained and each one sees the last result. If the
 * marker text is not found, the method logs an error and leaves the file unchanged.
 */
using UnityEngine;
using System;
using System.IO;

namespace UnityEditor.XCodeEditor
{
    /// <summary>
    /// 需要保证所操作的文件是存在的
    /// </summary>
    public class XClass : IDisposable
    {
        private string filePath;

        public XClass(string fPath)
        {
            filePath = fPath;
            if (!File.Exists(filePath))
            {
                Debug.LogError(filePath + "路径下文件不存在");
                return;
            }
        }

        /// <summary>
        /// 添加在字符串下面
        /// </summary>
        public void WriteBelow(string below, string text)
        {
            StreamReader reader = new StreamReader(filePath);
            string allText = reader.ReadToEnd();
            reader.Close();

            int beginIdx = allText.IndexOf(below);
            if (beginIdx == -1)
            {
                Debug.LogError(filePath + "中没有找到标致" + below);
                return;
            }

            // The search for the newline starts after the marker, so a newline inside the marker
            // itself is skipped and the insertion lands after the rest of that line.
            int endIdx = allText.IndexOf("\n", beginIdx + below.Length);//记录下行尾位置
            if (endIdx == -1)
            {
                endIdx = allText.Length;
            }

            // For example, "a\nMARK x\nb" with the marker "MARK" becomes "a\nMARK x\nTEXT\n\nb",
            // so a blank line follows the inserted text.
            allText = allText.Substring(0, endIdx) + "\n" + text + "\n" + allText.Substring(endIdx);
            StreamWriter writer = new StreamWriter(filePath);
            writer.Write(allText);
            writer.Close();
        }

        /// <summary>
        /// 替换匹配字符串
        /// </summary>
        public void Replace(string below, string newText)
        {
            StreamReader reader = new StreamReader(filePath);
            string allText = reader.ReadToEnd();
            reader.Close();

            int beginIdx = allText.IndexOf(below);
            if (beginIdx == -1)
            {
                Debug.LogError(filePath + "中没有找到标致" + below);
                return;
            }

            // Every occurrence is replaced, not only the first one found above.
            allText = allText.Replace(below, newText);
            StreamWriter writer = new StreamWriter(filePath);
            writer.Write(allText);
            writer.Close();
        }

        public void Dispose()
        {
            
        }
    }
}
