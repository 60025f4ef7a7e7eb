/*
 * Holds a grid of pattern cells, each an item index and a repeat count, and stores it as text: one
 * line per column index h, cells split by '/' and fields by '^'. PopulateData gathers prefab names
 * from a Resources folder, then writes a placeholder grid sized Pat_Row by Pat_Col.
 * ReadArrayDataFromFile loads that same file back through Resources and resizes the grid to match
 * it. After every write the in-memory grid is reset, so a read must follow before its values are
 * used.
 */
using UnityEngine;
using System;
using System.IO;

[AddComponentMenu("BrateVo/Pattern Manager")]
public class PatternManager : MonoBehaviour
{

    private const string Path_ArraySize = "Assets/Resources/SCCache/ArraySize.txt";
    private const string Path_ArrayValue = "Assets/Resources/SCCache/ArrayData.txt";

    public PatternData[,] PatternArray;
    public string[] PfName_Array;


    /// <summary>
    /// Pat_Row counts cells per line (the first array index) and Pat_Col counts lines; both stay 1
    /// until a read resizes them.
    /// </summary>
    public int Pat_Row = 1, Pat_Col = 1;

    public struct PatternData
    {
        public int ItemIndex;
        public int RepeatCount;
    }
    public void PopulateData()
    {
        PfName_Array = GetPrefabNamesInFolder();

        WriteArrayDataToFile(true);
    }
    public void ReadArrayDataFromFile()
    {
        TextAsset TextData = Resources.Load("SCCache/ArrayData", typeof(TextAsset)) as TextAsset;
        if (TextData)
        {
            // Splitting on both '\n' and '\r' and dropping empty entries handles '\n' and "\r\n"
            // endings alike and skips blank lines.
            char[] LineSpliter = { '\n', '\r' };
            char[] DataSpliter1 = { '/' };
            char[] DataSpliter2 = {'^'};
            string[] LineArray = TextData.text.Split(LineSpliter, StringSplitOptions.RemoveEmptyEntries);

            // Width comes from the first line only, so "0^1/0^1/" gives Pat_Row 2; a later line
            // with fewer cells makes TempLineArray[w] throw.
            Pat_Row = LineArray[0].Split(DataSpliter1, StringSplitOptions.RemoveEmptyEntries).Length;
            Pat_Col = LineArray.Length;
            
            PatternArray = new PatternData[Pat_Row,Pat_Col];
            
            for (int h = 0; h < Pat_Col; h++)
            {
                string[] TempLineArray = LineArray[h].Split(DataSpliter1, StringSplitOptions.RemoveEmptyEntries);

                for (int w = 0; w < Pat_Row; w++)
                {
                    // Each cell needs both fields, "item^count"; Int32.Parse throws on non-numeric
                    // text.
                    string[] SubValues = TempLineArray[w].Split(DataSpliter2, StringSplitOptions.RemoveEmptyEntries);
                    PatternArray[w, h].ItemIndex = Int32.Parse(SubValues[0]);
                    PatternArray[w, h].RepeatCount = Int32.Parse(SubValues[1]);
                }
            }
        }
        
    }
    /// <summary>
    /// With WriteDummy true every cell is written as 0^1 and PatternArray is not read, so it may
    /// still be null; otherwise it must be at least Pat_Row by Pat_Col.
    /// </summary>
    public void WriteArrayDataToFile(bool WriteDummy)
    {
        
        if (File.Exists(Path_ArrayValue))
        {
            File.Delete(Path_ArrayValue);
        }
        string TempData = string.Empty;
        using (StreamWriter writer = new StreamWriter(Path_ArrayValue))
        {
            for (int h = 0; h < Pat_Col; h++)
            {
                for (int w = 0; w < Pat_Row; w++)
                {
                    // With Pat_Row 2 a line becomes "0^1/0^1/"; the trailing '/' is harmless
                    // because reading drops empty entries.
                    if (WriteDummy) TempData += 0 + "^" + 1 + "/";
                    else TempData += PatternArray[w, h].ItemIndex + "^" + PatternArray[w, h].RepeatCount + "/";
                }
                writer.WriteLine(TempData);
                TempData = string.Empty;
            }
        }
        // The fresh array has all fields 0, so values just written are only in the file until
        // ReadArrayDataFromFile runs.
        PatternArray = new PatternData[Pat_Row, Pat_Col];
    }
   
    string[] GetPrefabNamesInFolder()
    {
        UnityEngine.Object[] LoadedObjs = Resources.LoadAll("InGame/Prefabs/Pf_Tracks");
        string[] RetValues = new string[LoadedObjs.Length];
        for (int i = 0; i < LoadedObjs.Length; i++)
        {
            // The cast throws if the folder holds any asset that is not a GameObject.
            GameObject TempObjs = (GameObject)LoadedObjs[i];
            RetValues[i] = TempObjs.name;
        }
        return RetValues;
    }

    /// <summary>
    /// Checks the path on disk relative to the working directory, not through Resources.
    /// </summary>
    public bool IsArrayDataExists()
    {
         if (File.Exists(Path_ArrayValue)) return true;
        return false;
    }
}
