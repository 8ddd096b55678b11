/*
 * Static holder for a shared Xcode project path, initially empty.
 */
using UnityEngine;
using UnityEditor;
using UnityEditor.XCodeEditor;

public static class XCodePostProcess
{
    public static string xcodePath = string.Empty;
}
