using UnityEngine;

/// <summary>
/// Gives a skill step when its object (a bot) is killed.
/// </summary>
public class SkillObject : MonoBehaviour
{
    public Skills skill;
    public int steps = 1;

    public void Destroy()
    {
        SkillController.Instance.AddStep(skill, steps);
    }
}
