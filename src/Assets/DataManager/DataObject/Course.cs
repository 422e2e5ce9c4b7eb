/*
 * Loads a binary course path resource, turns its fixed-point sector records into SectorData
 * objects, and builds two ordered chains of them, race and goal. Start reads the header and builds
 * sectorDataList from the turf section first, then the chains, because chain entries are indices
 * into that list. At run time CreateSectorInfo returns a cursor on the first race sector, and
 * UpdateSectorInfo maps a travelled distance to a sector and a position within it. It walks the
 * race chain and then loops the goal chain, and SectorInfo.UpdateSplineParameter turns that
 * position into a spline value through the sector's interpolation table.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Runtime.InteropServices;

public class Course : MonoBehaviour
{
    public enum SectorType
    {
        Race = 0,
        Goal,
    }

    /// <summary>
    /// Overwritten in Start by the value at the head of the chosen race chain, so an inspector
    /// value does not survive loading; GetSectorDistance adds it to every distance.
    /// </summary>
    public float    startOffset = 0;

    /// <summary>
    /// Multiplies lengths, control points, heights and startOffset after fixed-point conversion;
    /// curve and interpolation values are not scaled.
    /// </summary>
    private static float unitScaling = 1.0f;
    //path配列定数---
    private static uint interpolateDataNum = 201;       //補間テーブル数
    /// <summary>
    /// Both counts must match the SizeConst values on SectorPathData, because the SectorData
    /// constructor reads exactly this many entries from the marshalled arrays.
    /// </summary>
    private static uint heightDataNum = 101;            //高さテーブル数
    private static uint dwordSize = 4;
    //---

    private struct CoursePathDataHeader
    {
        /// <summary>
        /// Marshalled from the first 12 bytes of the resource; each offset is a byte position from
        /// the start of the whole resource.
        /// </summary>
        public uint linkDataOffset;	//!< ゴールリンクとレースリンクのオフセット
        public uint turfDataOffset;	//!< 芝の構成データリストデータのオフセット
        public uint dirtDataOffset;	//!< ダートの構成データリストデータのオフセット
    };

    /// <summary>
    /// Marshalled field by field in declaration order: 2 ints, four 2-int points, 201 interpolation
    /// ints and 101 height ints, which is 312 ints or 1248 bytes per record.
    /// </summary>
    public struct SectorPathData {
        public int              length;                         //!< セクター全長
        public int              curve;                          //!< セクターの曲率を示す
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public int[]            p0;                             //!< ベジェカーブの制御点0
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public int[]            p1;                             //!< ベジェカーブの制御点1
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public int[]            p2;                             //!< ベジェカーブの制御点2
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public int[]            p3;                             //!< ベジェカーブの制御点3
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 201)]
        public int[]            interpolates;				    //!< 補間テーブル
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 101)]
        public int[]            heights;                        //!< 高さテーブル
    };

    public class SectorData
    {
        public Vector4                   p0, p1, p2, p3;
        public float                     length, curve;
        public List<float>               interpolates = new List<float>();		//!< 補間テーブル (本来は uint)
        public List<float>               heights = new List<float>();			//!< 高さテーブル

        //構造体はC#で扱いにくいのでクラスに変換
        public SectorData(SectorPathData pathData)
        {
            // Every int is fixed point divided by one million, so 2500000 becomes 2.5 before
            // unitScaling is applied.
            length = ConvertIntData(pathData.length) * unitScaling;
            curve = ConvertIntData(pathData.curve);
            p1 = Vector4.zero;
            p3 = Vector4.zero;
            // p0 holds the first coordinate of control points 0 to 3 in x, y, z, w, p2 holds their
            // second coordinate, and p1 and p3 stay zero.
            p0 = new Vector4(ConvertIntData(pathData.p0[0]) * unitScaling, ConvertIntData(pathData.p1[0]) * unitScaling, ConvertIntData(pathData.p2[0]) * unitScaling, ConvertIntData(pathData.p3[0]) * unitScaling);
            p2 = new Vector4(ConvertIntData(pathData.p0[1]) * unitScaling, ConvertIntData(pathData.p1[1]) * unitScaling, ConvertIntData(pathData.p2[1]) * unitScaling, ConvertIntData(pathData.p3[1]) * unitScaling);

            for (int i = 0; i < interpolateDataNum; ++i)
            {
                interpolates.Add(ConvertIntData(pathData.interpolates[i]));
            }
            for (var i = 0; i < heightDataNum; ++i)
            {
                heights.Add(ConvertIntData(pathData.heights[i]) * unitScaling);
            }
        }

        public void Dump()
        {
            Debug.Log("p0(" + p0.x + ", " + p0.y + ", " + p0.z + ", " + p0.w + "), ");
            Debug.Log("p1(" + p1.x + ", " + p1.y + ", " + p1.z + ", " + p1.w + "), ");
            Debug.Log("p2(" + p2.x + ", " + p2.y + ", " + p2.z + ", " + p2.w + "), ");
            Debug.Log("p3(" + p3.x + ", " + p3.y + ", " + p3.z + ", " + p3.w + "), ");
            Debug.Log("length(" + length + "), curve(" + curve + ")");
            for (var i = 0; i < interpolates.Count; ++i)
            {
                var str = interpolates[i];
                Debug.Log("interpolates[" + i + "] = " + str + "\n");
            }
            for (var i = 0; i < heights.Count; ++i)
            {
                var str = heights[i];
                Debug.Log("heights[" + i + "] = " + str + "\n");
            }
        }
    }
    
    /// <summary> セクター情報 </summary>
    public class SectorInfo
    {
        public SectorType       type;               //!< セクターのタイプ（レース、ゴール）
        public SectorData       data = null;        //!< 現在セクターデータ
        public float            spline;             //!< 現在セクターのスプライン値
        public float            position;           //!< 現在セクターに於ける総位置
        public float            curve;              //!< 現在セクターの曲率

        /// <summary>
        /// time is the fraction of the sector already covered. A curve of exactly 1 uses that
        /// fraction directly; any other curve scales it to the 0 to 200 range of the table and
        /// blends the two neighbouring entries linearly. Without data, spline keeps its previous
        /// value.
        /// </summary>
        public void UpdateSplineParameter()
        {
            if(data != null)
            {
                var time = position / data.length;
                if(curve == 1.0f)
                {
                    spline = time;
                    return;
                }

                // 補間データ分布を定義
                time *= interpolateDataNum - 1;
                // index is ceil(time) - 1, floored at 0, so time - index lies in (0, 1]. Example:
                // fraction 0.1234 gives time 24.68, index 24 and weight 0.68 between entries 24
                // and 25.
                var index = Mathf.CeilToInt(time);
                index = index == 0 ? 0 : index - 1;

                var interpolates = data.interpolates;

                var t1 = interpolates[index];
                // At the sector end time is 200, index is 199, and index + 1 is the last entry,
                // 200.
                var t2 = interpolates[index + 1];
                spline = t1 + (t2 - t1) * (time - index);
            }
        }
    }

    /// <summary>
    /// Every sector in file order; both chains hold references to these same objects.
    /// </summary>
    public List<SectorData> sectorDataList = new List<SectorData>();
    public List<SectorData> goalSectorLink = new List<SectorData>();
    public List<SectorData> raceSectorLink = new List<SectorData>();

    /// <summary>
    /// Cursor at race sector 0, or null data when there are no race links, with position equal to
    /// startOffset. Call it after Start has loaded the course.
    /// </summary>
    public SectorInfo CreateSectorInfo()
    {
        var info = new SectorInfo();
        info.type = SectorType.Race;
        info.data = GetRaceSectorData(0);
        info.spline = 0;
        info.position = GetSectorDistance(0);
        info.curve = 0;
        return info;
    }

    /// <summary> セクター情報更新 </summary>
    public void UpdateSectorInfo(SectorInfo info, float distance)
    {
        // Recomputes from the first race sector on every call instead of continuing from the
        // sector info already held.
        var type = SectorType.Race;
        var sectorIndex = 0;

        // Needs at least one race link, because the list indexer throws on an empty list.
        info.data = raceSectorLink[sectorIndex];
        info.position = GetSectorDistance(distance);

        // Subtracts sector lengths until the remainder fits. Example: startOffset 10, distance 100
        // and race lengths 50 and 80 give 110, then 60, which fits race sector 1. Past the last
        // race sector the walk moves to goal sector 0 and then wraps through the goal chain.
        while(info.position > info.data.length)
        {
            info.position -= info.data.length;
            sectorIndex += 1;

            if(type == SectorType.Race && raceSectorLink.Count == sectorIndex)
            {
                type = SectorType.Goal;
                sectorIndex = 0;
            }
            else if(type == SectorType.Goal && goalSectorLink.Count == sectorIndex)
            {
                sectorIndex = 0;
            }

            if(type == SectorType.Race)
            {
                info.data = raceSectorLink[sectorIndex];
            }
            else if(type == SectorType.Goal)
            {
                info.data = goalSectorLink[sectorIndex];
            }
        }

        info.UpdateSplineParameter();

    }

    /// <summary>
    /// Returns null rather than throwing when id is past the end of the race chain.
    /// </summary>
    private SectorData GetRaceSectorData(int id)
    {
        if(raceSectorLink.Count <= id)
        {
            return null;
        }
        return raceSectorLink[id];
    }

    void Start()
    {
        Debug.Log("race Start");
        var bytes = ResourceLoader.LoadByte("Stage/path/path_nak");
        var header = GetObjectFromBytes<CoursePathDataHeader>(bytes, 0);

        // Copies the turf section to the front of a new buffer, so offsets read inside it are
        // relative to the section start; the bytes after the copied part stay zero.
        var turfData = new byte[bytes.Length];
        System.Array.Copy(bytes, header.turfDataOffset, turfData, 0, bytes.Length - header.turfDataOffset);
        // Must run before the chains are built, because SetupSectorLink looks sectors up by index
        // in sectorDataList.
        CreateSectorData(turfData);

        var linkData = new byte[bytes.Length];
        System.Array.Copy(bytes, header.linkDataOffset, linkData, 0, bytes.Length - header.linkDataOffset);
        CreateSectorLink(linkData, 0, 5);
    }

    /// <summary> セクターデータ生成 </summary>
    private void CreateSectorData(byte[] pathData)
    {
        // Word 0 holds the byte offset of the sector count, and the words that follow hold each
        // record's byte offset. Sector i's offset is read at byte 4 * (i + 1): byte 4 for sector
        // 0, byte 8 for sector 1.
        var countOffset = GetIntData(pathData, 0);
        var sectorCount = GetIntData(pathData, countOffset);
        for (uint i = 0; i < sectorCount; ++i)
        {
            var offset = GetIntData(pathData, (int)dwordSize * ((int)i + 1));
            var sectorPathData = GetObjectFromBytes<SectorPathData>(pathData, offset);
            var sectorData = new SectorData(sectorPathData);
            sectorDataList.Add(sectorData);
        }
    }

    /// <summary> セクターリンク生成 </summary>
    private void CreateSectorLink(byte[] linkData, uint goalIndex, uint raceIndex)
    {
        // Goal chains are listed from table entry 0 and race chains two entries later, so
        // raceIndex 5 reads entry 7 at byte 28.
        var goalOffset = GetIntData(linkData, (int)(dwordSize * goalIndex));
        uint raceLinkBase = 2;
        var raceOffset = GetIntData(linkData, (int)(dwordSize * (raceIndex + raceLinkBase)));
        // The first word of the race chain is its start offset in fixed point. The index lists of
        // both chains begin one word after their offsets, so the goal chain's first word is
        // skipped too.
        startOffset = ConvertIntData(GetIntData(linkData, raceOffset)) * unitScaling;
        SetupSectorLink(goalSectorLink, linkData, (int)(goalOffset + dwordSize));
        SetupSectorLink(raceSectorLink, linkData, (int)(raceOffset + dwordSize));
    }

    private void SetupSectorLink(List<SectorData> sectorLinks, byte[] linkData, int offsetToSectorIndices)
    {
        var indices = new List<int>();
        int index;
        // 255 ends the list, and every other value indexes sectorDataList, so 3, 4, 255 links
        // sectors 3 and 4. An index beyond the list throws ArgumentOutOfRangeException.
        while ((index = GetIntData(linkData, offsetToSectorIndices)) != 255)
        {
            indices.Add(index);
            offsetToSectorIndices += (int)dwordSize;
        }
        foreach (var sectorIndex in indices)
        {
            sectorLinks.Add(sectorDataList[sectorIndex]);
        }
    }

    private T GetObjectFromBytes<T>(byte[] data, int offset)
    {
        // Copies size bytes from offset into unmanaged memory and marshals T from them; offset
        // plus size must fit inside data or Marshal.Copy throws.
        var size = Marshal.SizeOf(typeof(T));
        var ptr = Marshal.AllocHGlobal(size);
        Marshal.Copy(data, offset, ptr, size);
        var obj = (T)Marshal.PtrToStructure(ptr, typeof(T));
        Marshal.FreeHGlobal(ptr);
        return obj;
    }

    private int GetIntData(byte[] data, int offset)
    {
        // Reads four bytes in the platform's byte order.
        return System.BitConverter.ToInt32(data, offset);
    }

    private static float ConvertIntData(int src)
    {
        // Fixed point with six decimal places: 1500000 becomes 1.5 and -250000 becomes -0.25.
        return src / 1000000.0f;
    }

    private float GetSectorDistance(float distance)
    {
        return startOffset + distance;
    }

    void Update()
    {
    }
}
