/*
 * Parses a text resource into named layout entries, each holding a position and a size, and
 * answers lookups by key. Initialize scans for lines starting with '[' and takes the key from that
 * line. ExtractIntArray then reads the "pos  : " and "size : " values that follow, moving a shared
 * read position forward as it goes. GetSize and GetPosition return zero for an unknown key or when
 * nothing was parsed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LayoutData
{

    public Dictionary<string, LayoutInfo> LayoutDataTable;

    public class LayoutInfo
    {
        public Vector2 Size;
        public Vector2 Position;
        public override string ToString()
        {
            return string.Format("[LayoutInfo size:" + Size.ToString() + " position:" + Position.ToString());
        }
    }

    public void Initialize(string path)
    {
        TextAsset textAsset = ResourceLoader.LoadText(path);

        if(textAsset == null)
        {
            Debug.LogError(string.Format("[no text file]"));
            return;
        }

        string tgaText = textAsset.text;

        if(string.IsNullOrEmpty(tgaText))
        {
            Debug.LogError(string.Format("[no string]"));
            return;
        }

        // A header only counts when '[' directly follows a newline, so an entry on the file's very
        // first line is never found.
        int position = 0;

        bool isContinue = false;
        do
        {
            isContinue = false;
            position = tgaText.IndexOf("\n", position);

            if(position < 0)
            {
                break;
            }

            // see line head
            int headerPosition = tgaText.IndexOf("[", position);

            if (headerPosition != position + 1)
            {
                ++position;
                isContinue = true;
                continue;
            }

            int endHeadPosition = tgaText.IndexOf("\n", headerPosition);

            if(endHeadPosition < 0)
            {
                break;
            }
            position = endHeadPosition;

            // The key keeps the '[' and drops the one character before the newline: "[btn]\n"
            // gives "[btn", while "[btn]\r\n" gives "[btn]".
            string key = tgaText.Substring(headerPosition, endHeadPosition - headerPosition - 1);
            LayoutInfo info = new LayoutInfo();


            // Each search starts at or after the current position, not necessarily on the next
            // line, and on success moves the position to the end of the matched line.
            int[] posData = ExtractIntArray(tgaText, "pos  : ", ref position);
            int[] sizeData = ExtractIntArray(tgaText, "size : ", ref position);

            // If either value is missing, isContinue stays false and the loop ends, so no later
            // entry is read; Add throws if a key appears twice.
            if (posData != null && sizeData != null)
            {
                info.Size = new Vector2(sizeData[0], sizeData[1]);
                info.Position = new Vector2(posData[0], posData[1]);

                Debug.Log(key + "  " + info.ToString() + " ");
                if (LayoutDataTable == null)
                {
                    LayoutDataTable = new Dictionary<string, LayoutInfo>();
                }
                LayoutDataTable.Add(key, info);
                isContinue = true;



            }
        } while(isContinue);
    }


    /// <summary>
    /// Parses the comma-separated integers between preString and the next newline, so "pos  : 10,
    /// 20\n" gives [10, 20], and Int32.Parse accepts trailing whitespace such as '\r'. Returns null
    /// if the tag or a closing newline is absent or fewer than two values are found; a value that
    /// fails to parse is logged and left as 0.
    /// </summary>
    protected int[] ExtractIntArray(string targetString, string preString, ref int currentPosition)
    {
        int tagPositionValue = targetString.IndexOf(preString, currentPosition);

        if (tagPositionValue > 0)
        {
            int lineEndPosition = targetString.IndexOf("\n", tagPositionValue);

            if (lineEndPosition > 0)
            {
                string targetSplit = targetString.Substring(tagPositionValue + preString.Length, (lineEndPosition - tagPositionValue - preString.Length));
                Debug.Log("targetSplit: " + targetSplit);

                string[] splitedString = targetSplit.Split(',');
                if (splitedString.Length >= 2)
                {
                    int[] data = new int[splitedString.Length];

                    for (int i = 0; i < splitedString.Length; i++)
                    {
                        try
                        {
                            data[i] = System.Int32.Parse(splitedString[i]);
                        }
                        catch (Exception ex)
                        {
                            Debug.LogException(ex);
                        }
                    }
                    currentPosition = lineEndPosition;
                    return data;
                }
            }
        }

        return null;
    }


    public Vector2 GetSize(string key)
    {
        if(LayoutDataTable != null && LayoutDataTable.ContainsKey(key))
        {
            var target = LayoutDataTable[key];
            return target.Size;
        }

        return Vector2.zero;
    }

    public Vector2 GetPosition(string key)
    {
        if (LayoutDataTable != null && LayoutDataTable.ContainsKey(key))
        {
            var target = LayoutDataTable[key];
            return target.Position;
        }

        return Vector2.zero;
    }
}
