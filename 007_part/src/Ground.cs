using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A built level road: per track its waypoint nodes, the chunk pieces along them, the start marker
/// and how lanes may be changed.
/// </summary>
public class Ground : MonoBehaviour
{
    public Transform start;
    /// <summary>Point_A and Point_B: the first and last node of track 1.</summary>
    public Transform[] trackNode;
    public GroundTrackNode[] trackNodes;
    public TrackChunkInfo[][] trackChunks;
    public int[] keepRoadIDs;
    /// <summary>Key: track number (from 1); value: inclusive waypoint ranges of spline chunks.</summary>
    public Dictionary<int, int[][]> splineSegmentInfo;
    public BuildLoadType buildLoadType;
    public bool isDefaultChanged;
    public int keepRoadID;
    public PipeRoadType pipeType;
}
