using System;
using System.Collections.Generic;
using UnityEngine;

public class TaskCardsItem
{
    public void init()
    {
        // Lists are recreated on every call, so calling init again rebuilds them instead of
        // appending.
        this.m_taskInfoList = new List<string>();
        this.m_taskItemIDList = new List<int>();
        this.m_taskNumberList = new List<int>();
        if (!string.IsNullOrEmpty(this.taskStrs))
        {
            // Task entries are "info_itemID_count" joined by '#'; fewer than three fields throws
            // IndexOutOfRangeException.
            string[] array = this.taskStrs.Split(new char[]
            {
                '#'
            });
            foreach (string text in array)
            {
                string[] array3 = text.Split(new char[]
                {
                    '_'
                });
                // The info text is always added, but an unparsable ID or count is skipped, so the
                // three task lists can differ in length.
                this.m_taskInfoList.Add(array3[0]);
                int item;
                if (int.TryParse(array3[1], out item))
                {
                    this.m_taskItemIDList.Add(item);
                }
                int item2;
                if (int.TryParse(array3[2], out item2))
                {
                    this.m_taskNumberList.Add(item2);
                }
            }
        }
        this.m_rewardItemIDList = new List<int>();
        this.m_rewardNumberList = new List<int>();
        if (!string.IsNullOrEmpty(this.rewardStrs))
        {
            string[] array2 = this.rewardStrs.Split(new char[]
            {
                '#'
            });
            foreach (string text2 in array2)
            {
                // Reward entries are "itemID_count"; each entry needs at least two fields.
                string[] array5 = text2.Split(new char[]
                {
                    '_'
                });
                int item3;
                if (int.TryParse(array5[0], out item3))
                {
                    this.m_rewardItemIDList.Add(item3);
                }
                int item4;
                if (int.TryParse(array5[1], out item4))
                {
                    this.m_rewardNumberList.Add(item4);
                }
            }
        }
    }

    public int ID = 1;

    public List<string> m_taskInfoList;

    public string taskStrs = "";

    public List<int> m_taskItemIDList;

    public List<int> m_taskNumberList;

    public string rewardStrs = "";

    public List<int> m_rewardItemIDList;

    public List<int> m_rewardNumberList;
}
