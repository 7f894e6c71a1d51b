using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Mission progress; GameSaver saves and restores it.
/// </summary>
public class MissionController : MonoBehaviour
{
    public int currentMission;
    public List<Mission> missions;

    [Serializable]
    public class Mission
    {
        public List<SubMission> subMissions;
        public int doneSubmissions;
    }

    /// <summary>
    /// A sub-mission is done when doneChecks reaches needChecks.
    /// </summary>
    [Serializable]
    public class SubMission
    {
        public int doneChecks;
        public int needChecks;
    }
}
