using System;
using System.Collections.Generic;
using UnityEngine;

public class PrivilegeItem
{
    /// <summary>
    /// Entries are separated by '#' and fields by '_' in the order species, count, free chance,
    /// coin chance, diamond chance. The three lists must be created before init runs, since init
    /// never allocates them.
    /// </summary>
    public void init()
    {
        if (!string.IsNullOrEmpty(this.infostring))
        {
            string[] array = this.infostring.Split(new char[]
            {
                '#'
            });
            foreach (string text in array)
            {
                // Each entry needs at least three fields; with fewer, array3[1] or array3[2]
                // throws IndexOutOfRangeException.
                string[] array3 = text.Split(new char[]
                {
                    '_'
                });
                int item;
                // A field that fails to parse is skipped, so the lists can fall out of step and an
                // index may no longer match the same entry across lists.
                if (int.TryParse(array3[0], out item))
                {
                    this.m_itemSpecies.Add(item);
                }
                int item2;
                if (int.TryParse(array3[1], out item2))
                {
                    this.m_itemNumbers.Add(item2);
                }
                float item3;
                if (float.TryParse(array3[2], out item3))
                {
                    this.m_itemProbabilityForFree.Add(item3);
                }
                // The coin and diamond chances are optional per entry, so those lists can be
                // shorter than the species list.
                if (array3.Length > 3 && float.TryParse(array3[3], out item3))
                {
                    this.m_itemProbabilityForCoin.Add(item3);
                }
                if (array3.Length > 4 && float.TryParse(array3[4], out item3))
                {
                    this.m_itemProbabilityForDiamond.Add(item3);
                }
            }
            float num = 0f;
            int count = this.m_itemProbabilityForFree.Count;
            for (int j = 0; j < count; j++)
            {
                num += this.m_itemProbabilityForFree[j];
            }
            // This is an exact float comparison, so a sum such as 33.3+33.3+33.4 can still be
            // logged despite looking like 100. Only a log is written; the data is kept.
            if (num != 100f)
            {
                HowinLog.Error(new object[]
                {
                    "ID==" + this.ID + "_免费奖励物品概率和为 == " + num + "——————请修正"
                });
            }
            num = 0f;
            int count2 = this.m_itemProbabilityForCoin.Count;
            for (int k = 0; k < count2; k++)
            {
                num += this.m_itemProbabilityForCoin[k];
            }
            // An empty coin list sums to 0 and is also logged.
            if (num != 100f)
            {
                HowinLog.Error(new object[]
                {
                    "ID==" + this.ID + "_金币奖励物品概率和为 == " + num + "——————请修正"
                });
            }
            num = 0f;
            int count3 = this.m_itemProbabilityForDiamond.Count;
            for (int l = 0; l < count3; l++)
            {
                num += this.m_itemProbabilityForDiamond[l];
            }
            if (num != 100f)
            {
                HowinLog.Error(new object[]
                {
                    "ID==" + this.ID + "_钻石奖励物品概率和为 == " + num + "——————请修正"
                });
            }
        }
    }

    public int ID = 0;

    public List<int> m_itemSpecies;

    public List<int> m_itemNumbers;

    public List<float> m_itemProbabilityForFree;

    public List<float> m_itemProbabilityForCoin;

    public List<float> m_itemProbabilityForDiamond;

    public string infostring = "";
}
