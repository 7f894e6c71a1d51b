using System.Reflection;
using UnityEngine;
using UnityEngine.Events;

// The debug console (job 21): CNSL under the canvas with its inspector settings. It builds its own
// panes, cells and open button in Awake; it starts hidden behind the open button (three quick taps).
public partial class GameScene
{
    partial void Console()
    {
        CNSL console = Kit.Add<CNSL>("Console", canvas);
        Inspector(console, "showOpenButton", true);
        Inspector(console, "saveLogs", true);
        console.vSystems = new[]
        {
            new CNSL.SystemVariableListener { type = CNSL.SystemVariableType.FPS },
            new CNSL.SystemVariableListener { type = CNSL.SystemVariableType.TimeScale },
        };
        console.vListeners = new[]
        {
            Watch(pc.gameObject, "PlayerController", "money", CNSL.VariableType.Int, 100),
            Watch(pd.gameObject, "PlayerData", "healthCurrent", CNSL.VariableType.Float, 10),
            Watch(pd.gameObject, "PlayerData", "useFulness", CNSL.VariableType.Bool, 1),
        };
        console.vButtons = new[]
        {
            Action("Level up", gc.Debug_LevelUp),
            Action("Health -10", () => pd.TestChangeHealth(-10)),
        };
    }

    // A private [SerializeField] field, set as the inspector sets it.
    static void Inspector(object component, string field, object value)
    {
        component.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(component, value);
    }

    static CNSL.VariableListener Watch(GameObject go, string className, string field, CNSL.VariableType type, float step)
    {
        return new CNSL.VariableListener { gameObject = go, className = className, variableName = field, type = type, editSensivity = step };
    }

    static CNSL.ButtonAction Action(string caption, UnityAction call)
    {
        var a = new CNSL.ButtonAction { buttonText = caption, action = new UnityEvent() };
        a.action.AddPersistentListener(call);
        return a;
    }
}
