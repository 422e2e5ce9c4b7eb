/*
 * Loads a history table where each row has 106 integer columns: a master ID followed by 35 groups
 * of settings, step and part IDs. Store reads every row into an Element, filling valueArray in
 * keyArray order. It also records in stepMax the largest of that row's 35 step columns. The GetInt
 * overloads and GetStepMax read these values by row and by ValueKey, whose numbering matches
 * keyArray positions. They return fallback values instead of throwing when no rows are loaded or
 * an index is out of range.
 */
using UnityEngine;

public class HistoryManagerTable : RaceManagerTable {
   public static string NameTable = "HistoryManager";
   /// <summary>
   /// With the enum numbering below these are 3, 1, 2 and 3. NUM_OF_VALUE_KEY is the width of one
   /// settings/step/part group, and the other three are the positions of the first group's columns.
   /// So group n's step column is at RACEDATA_STEP + (n - 1) * NUM_OF_VALUE_KEY, for example 2 + 2
   /// * 3 = 8 for RaceStepID_03.
   /// </summary>
   public const int NUM_OF_VALUE_KEY = (int)ValueKey.ValueColumnMax, RACEDATA_ID = (int)ValueKey.RaceSettingsID_01, RACEDATA_STEP = (int)ValueKey.RaceStepID_01, RACEDATA_PART = (int)ValueKey.RacePartID_01;
   /// <summary>
   /// Empty until Store runs, so the getters take their no-data branch before then. Store replaces
   /// this array rather than appending to it.
   /// </summary>
   protected HistoryManagerTable.Element[] elements = new HistoryManagerTable.Element[0];

   public HistoryManagerTable() {
   }

   protected override bool Store(DictionaryAccesser accesser) {
      DataAccesser accesser1 = accesser.GetAccesser(NameTable);
      if(accesser1 != null) {
         DataAccesser accesser2 = accesser1.GetAccesser(BaseTable.NameRecord);
         if(accesser2 != null) {
            // Indices of the step columns. keyArray[2] is RaceStepID_01, and each following entry
            // is 3 further on, up to keyArray[104], which is RaceStepID_35.
            int[] array = new int[]
            {
               2,
               5,
               8,
               11,
               14,
               17,
               20,
               23,
               26,
               29,
               32,
               35,
               38,
               41,
               44,
               47,
               50,
               53,
               56,
               59,
               62,
               65,
               68,
               71,
               74,
               77,
               80,
               83,
               86,
               89,
               92,
               95,
               98,
               101,
               104
            };
            int childCount = accesser2.GetChildCount();
            // One Element per record row. Calling Store again discards the earlier rows.
            this.elements = new HistoryManagerTable.Element[childCount];

            for(int i = 0; i < childCount; ++i) {
               HistoryManagerTable.Element element = new HistoryManagerTable.Element();

               // 106 is the length of both keyArray and valueArray. A missing column is stored as
               // -1.
               for(int j = 0; j < 106; ++j) {
                  element.valueArray[j] = accesser2.GetInt(i, HistoryManagerTable.Element.keyArray[j], -1);
               }

               int k = 0;

               // Takes the maximum of the 35 step columns. The first value replaces the starting
               // -1, and later values replace it only if larger, so steps 3, 5, 2 give 5. If every
               // step column is missing, stepMax stays -1.
               while(k < array.Length) {
                  if(element.stepMax == -1) {
                     element.stepMax = element.valueArray[array[k]];
                  }

                  if(element.stepMax < element.valueArray[array[k]]) {
                     element.stepMax = element.valueArray[array[k]];
                  }

                  ++k;
               }

               this.elements[i] = element;
            }

            return true;
         }
      }

      // Reached only when the HistoryManager node or its record node is absent. A table with zero
      // rows still returns true above.
      return false;
   }

   /// <summary>
   /// Prints each row as its 106 values joined by commas, one row per line. A blank line follows
   /// when any rows exist.
   /// </summary>
   public override string ToString() {
      string text = "[" + HistoryManagerTable.NameTable + "]\n";
      if(this.elements != null && 0 < this.elements.Length) {
         for(int i = 0; i < this.elements.Length; ++i) {
            HistoryManagerTable.Element element = this.elements[i];

            for(int j = 0; j < HistoryManagerTable.Element.keyArray.Length; ++j) {
               text = text + string.Empty + element.valueArray[j];
               if(j + 1 < HistoryManagerTable.Element.keyArray.Length) {
                  text += ",";
               }
            }

            text += "\n";
         }

         text += "\n";
      }

      return text;
   }

   /// <summary>
   /// Valid keys run from KEY_START (0) to RacePartID_35 (105); KEY_MAX (106) is rejected. An
   /// out-of-range row or key fails the assertion and returns -1, and an empty table also returns
   /// -1. This is the same value stored for a missing column, so callers cannot tell these cases
   /// apart from the result.
   /// </summary>
   public int GetInt(int elementNo, HistoryManagerTable.ValueKey arrayNo) {
      if(this.elements != null && 0 < this.elements.Length) {
         if(elementNo < 0 || this.elements.Length <= elementNo) {
            Assertion.Assert(false);
            return -1;
         }

         if(arrayNo < HistoryManagerTable.ValueKey.KEY_START || HistoryManagerTable.ValueKey.KEY_MAX <= arrayNo) {
            Assertion.Assert(false);
            return -1;
         }

         return this.elements[elementNo].valueArray[(int)arrayNo];
      } else {
         return -1;
      }
   }

   /// <summary>
   /// Same key check and fallbacks as the overload above, but it always reads the first row.
   /// </summary>
   public int GetInt(HistoryManagerTable.ValueKey arrayNo) {
      if(this.elements != null && 0 < this.elements.Length) {
         if(arrayNo < HistoryManagerTable.ValueKey.KEY_START || HistoryManagerTable.ValueKey.KEY_MAX <= arrayNo) {
            Assertion.Assert(false);
            return -1;
         }

         return this.elements[0].valueArray[(int)arrayNo];
      } else {
         return -1;
      }
   }

   /// <summary>
   /// Falls back to 1 when there are no rows or the index is out of range. A loaded row whose step
   /// columns were all missing still returns its stored -1.
   /// </summary>
   public int GetStepMax(int elementNo) {
      if(this.elements != null && 0 < this.elements.Length) {
         if(elementNo < 0 || this.elements.Length <= elementNo) {
            Assertion.Assert(false);
            return 1;
         }

         return this.elements[elementNo].stepMax;
      } else {
         return 1;
      }
   }

   /// <summary>
   /// Gives 35: the 105 columns after MasterID divided by the three columns of each group. This
   /// matches the count of RaceSettingsID columns. The value is also written to the Unity log.
   /// </summary>
   public int GetRaceSettingsIDMax()
   {
      int num = 105;

      num /= 3;
      Debug.Log("HistoryManagerTable.cs GetRaceSettingsIDMax max=" + num);
      return num;
   }

   #region Element class
   public class Element {
      /// <summary>
      /// Column names in storage order. A name's position here equals its ValueKey value, for
      /// example keyArray[4] is RaceSettingsID_02 and ValueKey.RaceSettingsID_02 is 4.
      /// </summary>
      public static string[] keyArray = new string[]{
         "MasterID",
         "RaceSettingsID_01",
         "RaceStepID_01",
         "RacePartID_01",
         "RaceSettingsID_02",
         "RaceStepID_02",
         "RacePartID_02",
         "RaceSettingsID_03",
         "RaceStepID_03",
         "RacePartID_03",
         "RaceSettingsID_04",
         "RaceStepID_04",
         "RacePartID_04",
         "RaceSettingsID_05",
         "RaceStepID_05",
         "RacePartID_05",
         "RaceSettingsID_06",
         "RaceStepID_06",
         "RacePartID_06",
         "RaceSettingsID_07",
         "RaceStepID_07",
         "RacePartID_07",
         "RaceSettingsID_08",
         "RaceStepID_08",
         "RacePartID_08",
         "RaceSettingsID_09",
         "RaceStepID_09",
         "RacePartID_09",
         "RaceSettingsID_10",
         "RaceStepID_10",
         "RacePartID_10",
         "RaceSettingsID_11",
         "RaceStepID_11",
         "RacePartID_11",
         "RaceSettingsID_12",
         "RaceStepID_12",
         "RacePartID_12",
         "RaceSettingsID_13",
         "RaceStepID_13",
         "RacePartID_13",
         "RaceSettingsID_14",
         "RaceStepID_14",
         "RacePartID_14",
         "RaceSettingsID_15",
         "RaceStepID_15",
         "RacePartID_15",
         "RaceSettingsID_16",
         "RaceStepID_16",
        "RacePartID_16",
         "RaceSettingsID_17",
         "RaceStepID_17",
         "RacePartID_17",
         "RaceSettingsID_18",
         "RaceStepID_18",
         "RacePartID_18",
         "RaceSettingsID_19",
         "RaceStepID_19",
         "RacePartID_19",
         "RaceSettingsID_20",
         "RaceStepID_20",
         "RacePartID_20",
         "RaceSettingsID_21",
         "RaceStepID_21",
         "RacePartID_21",
         "RaceSettingsID_22",
         "RaceStepID_22",
         "RacePartID_22",
         "RaceSettingsID_23",
         "RaceStepID_23",
         "RacePartID_23",
         "RaceSettingsID_24",
         "RaceStepID_24",
         "RacePartID_24",
         "RaceSettingsID_25",
         "RaceStepID_25",
         "RacePartID_25",
         "RaceSettingsID_26",
         "RaceStepID_26",
         "RacePartID_26",
         "RaceSettingsID_27",
         "RaceStepID_27",
         "RacePartID_27",
         "RaceSettingsID_28",
         "RaceStepID_28",
         "RacePartID_28",
         "RaceSettingsID_29",
         "RaceStepID_29",
         "RacePartID_29",
         "RaceSettingsID_30",
         "RaceStepID_30",
         "RacePartID_30",
         "RaceSettingsID_31",
         "RaceStepID_31",
         "RacePartID_31",
         "RaceSettingsID_32",
         "RaceStepID_32",
         "RacePartID_32",
         "RaceSettingsID_33",
         "RaceStepID_33",
         "RacePartID_33",
         "RaceSettingsID_34",
         "RaceStepID_34",
         "RacePartID_34",
         "RaceSettingsID_35",
         "RaceStepID_35",
         "RacePartID_35"
      };
      public int[] valueArray = new int[106];

      /// <summary>
      /// Stays -1 until Store computes it.
      /// </summary>
      public int stepMax = -1;
   }
   #endregion

   #region HistoryManagerTable.ValueKey enum
   /// <summary>
   /// KEY_START and MasterID both equal 0, and each later name adds one. So RacePartID_35 is 105
   /// and KEY_MAX is 106.
   /// </summary>
   public enum ValueKey
   {
      KEY_START,
      MasterID = 0,
      RaceSettingsID_01,
      RaceStepID_01,
      RacePartID_01,
      RaceSettingsID_02,
      RaceStepID_02,
      RacePartID_02,
      RaceSettingsID_03,
      RaceStepID_03,
      RacePartID_03,
      RaceSettingsID_04,
      RaceStepID_04,
      RacePartID_04,
      RaceSettingsID_05,
      RaceStepID_05,
      RacePartID_05,
      RaceSettingsID_06,
      RaceStepID_06,
      RacePartID_06,
      RaceSettingsID_07,
      RaceStepID_07,
      RacePartID_07,
      RaceSettingsID_08,
      RaceStepID_08,
      RacePartID_08,
      RaceSettingsID_09,
      RaceStepID_09,
      RacePartID_09,
      RaceSettingsID_10,
      RaceStepID_10,
      RacePartID_10,
      RaceSettingsID_11,
      RaceStepID_11,
      RacePartID_11,
      RaceSettingsID_12,
      RaceStepID_12,
      RacePartID_12,
      RaceSettingsID_13,
      RaceStepID_13,
      RacePartID_13,
      RaceSettingsID_14,
      RaceStepID_14,
      RacePartID_14,
      RaceSettingsID_15,
      RaceStepID_15,
      RacePartID_15,
      RaceSettingsID_16,
      RaceStepID_16,
      RacePartID_16,
      RaceSettingsID_17,
      RaceStepID_17,
      RacePartID_17,
      RaceSettingsID_18,
      RaceStepID_18,
      RacePartID_18,
      RaceSettingsID_19,
      RaceStepID_19,
      RacePartID_19,
      RaceSettingsID_20,
      RaceStepID_20,
      RacePartID_20,
      RaceSettingsID_21,
      RaceStepID_21,
      RacePartID_21,
      RaceSettingsID_22,
      RaceStepID_22,
      RacePartID_22,
      RaceSettingsID_23,
      RaceStepID_23,
      RacePartID_23,
      RaceSettingsID_24,
      RaceStepID_24,
      RacePartID_24,
      RaceSettingsID_25,
      RaceStepID_25,
      RacePartID_25,
      RaceSettingsID_26,
      RaceStepID_26,
      RacePartID_26,
      RaceSettingsID_27,
      RaceStepID_27,
      RacePartID_27,
      RaceSettingsID_28,
      RaceStepID_28,
      RacePartID_28,
      RaceSettingsID_29,
      RaceStepID_29,
      RacePartID_29,
      RaceSettingsID_30,
      RaceStepID_30,
      RacePartID_30,
      RaceSettingsID_31,
      RaceStepID_31,
      RacePartID_31,
      RaceSettingsID_32,
      RaceStepID_32,
      RacePartID_32,
      RaceSettingsID_33,
      RaceStepID_33,
      RacePartID_33,
      RaceSettingsID_34,
      RaceStepID_34,
      RacePartID_34,
      RaceSettingsID_35,
      RaceStepID_35,
      RacePartID_35,
      KEY_MAX,
      /// <summary>
      /// These aliases come after KEY_MAX and reuse small values. HorseId1 equals RaceSettingsID_01
      /// (1), and ValueColumnMax is 4 - 1 = 3, so neither widens the range GetInt accepts.
      /// </summary>
      HorseId1 = RaceSettingsID_01, ValueColumnMax = RaceSettingsID_02 - RaceSettingsID_01,
   }
   #endregion
}
