using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The player's skills: steps raise a skill's level, and the level gives a factor from 1 to 3.
/// The counters gather the share of each bar lost.
/// </summary>
public class SkillController : MonoBehaviour
{
    private static SkillController _instance;
    public int stepsPerLevel = 10;
    public int maxLevel = 10;
    /// <summary>
    /// One entry per Skills value, in its order.
    /// </summary>
    public List<Skill> skills = Enum.GetValues(typeof(Skills)).Cast<Skills>().Select(s => new Skill { skillType = s }).ToList();
    public int availibleSkills;
    public float healthCounter;
    public float energyCounter;
    public float starveCounter;

    [Serializable]
    public class Skill
    {
        public Skills skillType;
        public int level;
        public int steps;
    }

    public static SkillController Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<SkillController>();
            }
            return _instance;
        }
    }

    /// <summary>
    /// Every stepsPerLevel steps make one level, up to maxLevel.
    /// </summary>
    public void AddStep(Skills skill, int n)
    {
        Skill s = skills[(int)skill];
        s.steps += n;
        while (s.steps >= stepsPerLevel && s.level < maxLevel)
        {
            s.steps -= stepsPerLevel;
            s.level++;
        }
    }

    /// <summary>
    /// 1 at level 0, rising evenly to 3 at maxLevel.
    /// </summary>
    public float Get3xValue(Skills skill)
    {
        return 1f + 2f * skills[(int)skill].level / maxLevel;
    }

    /// <summary>
    /// Scales the counts by the skill's factor: up when gathering, down for a cost, which never
    /// falls below one.
    /// </summary>
    public void ModifyLoot(List<Loot> loot, Skills skill, bool gathering)
    {
        float f = Get3xValue(skill);
        int Scale(int c) => gathering ? Mathf.RoundToInt(c * f) : Mathf.Max(1, Mathf.RoundToInt(c / f));
        foreach (Loot l in loot)
        {
            l.minCount = Scale(l.minCount);
            l.maxCount = Scale(l.maxCount);
        }
    }

    public void AddHealth(float share)
    {
        healthCounter += share;
    }

    public void AddEnergy(float share)
    {
        energyCounter += share;
    }

    public void AddStarve(float share)
    {
        starveCounter += share;
    }
}
