/*
 * Builds a whole on-screen console from code: a scrollable log pane at the top left, a narrow grid
 * of module cells at the top right, and a small corner button that reopens the console. Log text
 * enters through HandleUnityLog or PrintMessage and is stored as ConsoleText records in textList.
 * visibleLogs holds the indices of the records that currently own a pooled Text box, and
 * UpdateLogPositions stacks those boxes by their row counts. ChangeMode and SetVisible return the
 * shown boxes to TextBoxPool and rebuild that list, while the Module subclasses read and write
 * component fields by reflection on timer ticks. The log holder, info holder, open button and
 * LoadLogs must all have run before anything prints or changes mode, because those methods use
 * their fields without null checks.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;


/// <summary>
/// Every UI object this class creates is parented under this object's transform, so Unity UI draws
/// them only when this object sits under a Canvas.
/// </summary>
public class CNSL : MonoBehaviour
{
	#region structures
		

		/// <summary>
		/// In InitModules, TimeScale creates the time-scale cell, and any other value, FPS
		/// included, falls to the default case and creates the frame-time cell.
		/// </summary>
		public enum SystemVariableType
		{
			FPS,
			TimeScale
		}

		/// <summary>
		/// Tells the reflection helpers how to cast the boxed field value. String fields get a
		/// read-only TextModule, and all other types get an EditableModule with plus and minus
		/// buttons.
		/// </summary>
		public enum VariableType
		{
			Int,
			Float,
			String,
			Bool
		}

		/// <summary>
		/// Empty base type, so a Module can hold any of the three settings kinds in one field; each
		/// module casts it back to the kind it was built with.
		/// </summary>
		[System.Serializable]
		public class Info
		{

		}

		[System.Serializable]
		public class SystemVariableListener : Info
		{
			public SystemVariableType type;
		}

		/// <summary>
		/// Names a field by string. className is passed to GetComponent(string) on gameObject, and
		/// variableName must be a public field of that component, because GetField without binding
		/// flags finds only public fields. A wrong name makes either lookup return null, and the
		/// next call then throws.
		/// </summary>
		[System.Serializable]
		public class VariableListener : Info
		{
			public string variableName;
			public string className;
			public VariableType type;
			public GameObject gameObject;
			/// <summary>
			/// This is the step per button press. Int fields floor it first, so 1.7 steps by 1 and
			/// 0.5 steps by 0.
			/// </summary>
			public float editSensivity = 1f;
		}

		[System.Serializable]
		public class ButtonAction : Info
		{
			public string buttonText;
			public UnityEvent action;
		}

		/// <summary>
		/// Base for every grid cell. go is the root object that InitModules parents into the info
		/// grid, and info is the settings entry the cell reflects.
		/// </summary>
		[System.Serializable]
		class Module
		{
			public Info info;
			public GameObject go;

			/// <summary>
			/// Resolves the component twice, once to find the field and once as the instance to
			/// read, then formats the value by type. Float uses width 6 with two decimals, so
			/// 3.14159 becomes "  3.14". The type must match the field: an int field marked Float
			/// throws an InvalidCastException when unboxed.
			/// </summary>
			protected string GetStringValueFromListener(VariableListener vl)
			{
				string s = string.Empty;
				object o = vl.gameObject.GetComponent(vl.className).GetType().GetField(vl.variableName).GetValue(vl.gameObject.GetComponent(vl.className));
				switch (vl.type)
				{
					case VariableType.Int: s = ((int)o).ToString(); break;
					case VariableType.Float: s = string.Format("{0,6:F2}", (float)o); break;
					case VariableType.String: s = (string)o; break;
					case VariableType.Bool:
						if ((bool)o) s = "true"; else s = "false"; break;
				}
				return s;
			}

			/// <summary>
			/// Unboxes straight to T, so T must be the field's exact type.
			/// </summary>
			protected T GetValueFromListener<T>(VariableListener vl)
			{
				return (T)vl.gameObject.GetComponent(vl.className).GetType().GetField(vl.variableName).GetValue(vl.gameObject.GetComponent(vl.className));
			}

			/// <summary>
			/// Writes the value back by reflection into the same component instance that the
			/// getters read.
			/// </summary>
			protected void SetValueFromListener<T>(VariableListener vl, T value)
			{
				vl.gameObject.GetComponent(vl.className).GetType().GetField(vl.variableName).SetValue(vl.gameObject.GetComponent(vl.className), value);
			}

			/// <summary>
			/// Does nothing here, so ButtonModule cells can be refreshed on the shared timer
			/// without effect.
			/// </summary>
			public virtual void UpdateValue(){}
		}

		[System.Serializable]
		class TextModule : Module
		{
			public Text txt;

			/// <summary>
			/// The GridLayoutGroup on infoContent sizes the cell once it is parented. The text is
			/// filled at once, so the target field must already be readable at construction.
			/// </summary>
			public TextModule(Info _info, Vector2 cellSize)
			{
				go = new GameObject("Module");
				info = _info;
				txt = go.AddComponent<Text>();
				txt.font = Resources.GetBuiltinResource(typeof(Font), "Arial.ttf") as Font;
				txt.raycastTarget = false;
				txt.fontSize = 50;
				txt.alignment = TextAnchor.MiddleCenter;
				txt.resizeTextForBestFit = true; 
				UpdateValue();
			}

			override public void UpdateValue()
			{
				// Casts info back to VariableListener; a module built from another Info kind would
				// throw here.
				VariableListener vl = (VariableListener)info;
				txt.text = vl.variableName + " = " + GetStringValueFromListener(vl);
			}
		}


		/// <summary>
		/// Shows the value text over two half-width transparent buttons: the green one on the right
		/// raises the value and the red one on the left lowers it, both at full cell height.
		/// </summary>
		[System.Serializable]
		class EditableModule : Module
		{
			public Text txt;

			public EditableModule(Info _info, Vector2 cellSize)
			{
				go = new GameObject("Module");
				info = _info;
				txt = go.AddComponent<Text>();
				txt.font = Resources.GetBuiltinResource(typeof(Font), "Arial.ttf") as Font;
				txt.raycastTarget = false;
				txt.fontSize = 50;
				txt.alignment = TextAnchor.MiddleCenter;
				txt.resizeTextForBestFit = true; 


				// Pivot and anchors at the top-right corner with half the cell width put this
				// button over the right half; with a 100 by 50 cell it covers x from 50 to 100.
				GameObject btnIncrease = new GameObject("btnIncrease");
				btnIncrease.transform.SetParent(go.transform);
				btnIncrease.AddComponent<Image>();
				btnIncrease.GetComponent<Image>().color = new Color(0f, 0.2f, 0f, 0.3f);
				btnIncrease.GetComponent<RectTransform>().sizeDelta = new Vector2(cellSize.x * 0.5f, cellSize.y);
				btnIncrease.GetComponent<RectTransform>().pivot = new Vector2(1, 1);
				btnIncrease.GetComponent<RectTransform>().anchorMax = new Vector2(1, 1);
				btnIncrease.GetComponent<RectTransform>().anchorMin = new Vector2(1f, 1);
				btnIncrease.AddComponent<Button>();
				// The lambda captures this module, so each click edits the field that this cell
				// watches.
				btnIncrease.GetComponent<Button>().onClick.AddListener(() => EditValue(true));


				// Mirror of the increase button, anchored at the top-left corner and covering the
				// left half.
				GameObject btnDecrease = new GameObject("btnDecrease");
				btnDecrease.transform.SetParent(go.transform);
				btnDecrease.AddComponent<Image>();

				btnDecrease.GetComponent<Image>().color = new Color(0.2f, 0f, 0, 0.3f);
				btnDecrease.GetComponent<RectTransform>().sizeDelta = new Vector2(cellSize.x * 0.5f, cellSize.y);
				btnDecrease.GetComponent<RectTransform>().pivot = new Vector2(0, 1);
				btnDecrease.GetComponent<RectTransform>().anchorMax = new Vector2(0, 1);
				btnDecrease.GetComponent<RectTransform>().anchorMin = new Vector2(0f, 1);
				btnDecrease.AddComponent<Button>();
				btnDecrease.GetComponent<Button>().onClick.AddListener(() => EditValue(false));


				UpdateValue();
			}

			override public void UpdateValue()
			{
				VariableListener vl = (VariableListener)info;
				txt.text = vl.variableName + " = " + GetStringValueFromListener(vl);
			}

			/// <summary>
			/// Reads the field, steps it, writes it back, then redraws. Int steps by the floored
			/// sensitivity and Float by the raw sensitivity, Bool toggles on either button, and
			/// String falls through unchanged. For example, a float at 2.0 with sensitivity 0.25
			/// becomes 2.25 on the right button and 1.75 on the left.
			/// </summary>
			public void EditValue(bool increase)
			{
				VariableListener vl = (VariableListener)info;
				switch (vl.type)
				{
					case VariableType.Int:
						int iv = GetValueFromListener<int>(vl);
						// FloorToInt rounds toward negative infinity, so a sensitivity of -0.5
						// steps by -1 and swaps the buttons' effect.
						SetValueFromListener<int>(vl, iv + (Mathf.FloorToInt(vl.editSensivity) * (increase ? 1 : -1)));
						break;
					case VariableType.Float:
						float v = GetValueFromListener<float>(vl);
						SetValueFromListener<float>(vl, v + (vl.editSensivity * (increase ? 1 : -1)));
						break;
					case VariableType.Bool:
						bool b = GetValueFromListener<bool>(vl);
						SetValueFromListener<bool>(vl, !b);
						break;
				}
				UpdateValue();
			}
		}

		/// <summary>
		/// Shows buttonText under one full-cell transparent blue button that fires the entry's
		/// UnityEvent. It keeps no reference to its label, so the inherited UpdateValue leaves the
		/// label unchanged.
		/// </summary>
		[System.Serializable]
		class ButtonModule : Module
		{
			public ButtonModule(Info _info, Vector2 cellSize)
			{
				go = new GameObject("Module");
				info = _info;
				Text txt = go.AddComponent<Text>();
				txt.font = Resources.GetBuiltinResource(typeof(Font), "Arial.ttf") as Font;
				txt.raycastTarget = false;
				txt.fontSize = 50;
				txt.alignment = TextAnchor.MiddleCenter;
				txt.resizeTextForBestFit = true; 
				txt.text = ((ButtonAction)info).buttonText;

				GameObject btn = new GameObject("btn");
				btn.transform.SetParent(go.transform);
				btn.AddComponent<Image>();
				btn.GetComponent<Image>().color = new Color(0f, 0f, 0.2f, 0.3f);
				// Full cell size with the top-right pivot and anchors makes the button cover the
				// whole cell.
				btn.GetComponent<RectTransform>().sizeDelta = new Vector2(cellSize.x, cellSize.y);
				btn.GetComponent<RectTransform>().pivot = new Vector2(1, 1);
				btn.GetComponent<RectTransform>().anchorMax = new Vector2(1, 1);
				btn.GetComponent<RectTransform>().anchorMin = new Vector2(1f, 1);
				btn.AddComponent<Button>();
				btn.GetComponent<Button>().onClick.AddListener(() => InvokeAction());
			}

			/// <summary>
			/// Needs a non-null action on the entry; the two built-in buttons in InitModules set
			/// theirs explicitly.
			/// </summary>
			public void InvokeAction()
			{
				((ButtonAction)info).action.Invoke();
			}

		}


		/// <summary>
		/// This module is stored both in moduleList and in fpsModule, so both
		/// UpdateVariableListeners and UpdateInfo call its UpdateValue, and each call feeds the
		/// average.
		/// </summary>
		[System.Serializable]
		class FPSModule : Module
		{
			public Text txt;
			/// <summary>
			/// Exponential moving average of the unscaled frame time in seconds, starting at 0.
			/// </summary>
			private float fpsDeltaTime;
			/// <summary>
			/// The Time.time at which the label is next redrawn.
			/// </summary>
			private float fpsUpdateTime;

			public FPSModule(Vector2 cellSize)
			{
				go = new GameObject("Module");

				txt = go.AddComponent<Text>();
				txt.font = Resources.GetBuiltinResource(typeof(Font), "Arial.ttf") as Font;
				txt.raycastTarget = false;
				txt.fontSize = 50;
				txt.alignment = TextAnchor.MiddleCenter;
				txt.resizeTextForBestFit = true; 
				UpdateValue();
			}

			/// <summary>
			/// Moves the average a tenth of the way toward the latest delta, so a jump from 16 ms
			/// to 33 ms gives about 17.7 ms after one call. The label redraws once Time.time
			/// reaches fpsUpdateTime, which then advances by 0.5. Time.time is scaled, so at
			/// timeScale 0 the label freezes while the average keeps moving.
			/// </summary>
			override public void UpdateValue()
			{
				fpsDeltaTime += (Time.unscaledDeltaTime - fpsDeltaTime) * 0.1f;
				if (fpsUpdateTime <= Time.time)
				{				
					fpsUpdateTime += FPS_UPDATE_EVERY;

					float ms = fpsDeltaTime * 1000.0f;
					// Float division, so an average of zero yields Infinity instead of an
					// exception.
					float fps = 1.0f / fpsDeltaTime;
					// {1:0.} rounds the rate to a whole number, so an average of 0.0166 s prints
					// as "16.6 ms (60 fps)".
					txt.text = string.Format("{0:0.0} ms ({1:0.} fps)", ms, fps);
				}
			}
		}

		/// <summary>
		/// Shows and edits Time.timeScale, using the same two half-cell buttons as EditableModule.
		/// </summary>
		[System.Serializable]
		class TimeScaleModule : Module
		{
			public Text txt;

			public TimeScaleModule(Vector2 cellSize)
			{
				go = new GameObject("Module");

				txt = go.AddComponent<Text>();
				txt.font = Resources.GetBuiltinResource(typeof(Font), "Arial.ttf") as Font;
				txt.raycastTarget = false;
				txt.fontSize = 50;
				txt.alignment = TextAnchor.MiddleCenter;
				txt.resizeTextForBestFit = true; 

				GameObject btnIncrease = new GameObject("btnIncrease");
				btnIncrease.transform.SetParent(go.transform);
				btnIncrease.AddComponent<Image>();
				btnIncrease.GetComponent<Image>().color = new Color(0f, 0.2f, 0f, 0.3f);
				btnIncrease.GetComponent<RectTransform>().sizeDelta = new Vector2(cellSize.x * 0.5f, cellSize.y);
				btnIncrease.GetComponent<RectTransform>().pivot = new Vector2(1, 1);
				btnIncrease.GetComponent<RectTransform>().anchorMax = new Vector2(1, 1);
				btnIncrease.GetComponent<RectTransform>().anchorMin = new Vector2(1f, 1);
				btnIncrease.AddComponent<Button>();
				btnIncrease.GetComponent<Button>().onClick.AddListener(() => EditValue(true));


				GameObject btnDecrease = new GameObject("btnDecrease");
				btnDecrease.transform.SetParent(go.transform);
				btnDecrease.AddComponent<Image>();

				btnDecrease.GetComponent<Image>().color = new Color(0.2f, 0f, 0, 0.3f);
				btnDecrease.GetComponent<RectTransform>().sizeDelta = new Vector2(cellSize.x * 0.5f, cellSize.y);
				btnDecrease.GetComponent<RectTransform>().pivot = new Vector2(0, 1);
				btnDecrease.GetComponent<RectTransform>().anchorMax = new Vector2(0, 1);
				btnDecrease.GetComponent<RectTransform>().anchorMin = new Vector2(0f, 1);
				btnDecrease.AddComponent<Button>();
				btnDecrease.GetComponent<Button>().onClick.AddListener(() => EditValue(false));


				UpdateValue();
			}

			override public void UpdateValue()
			{
				// Reads Time.timeScale on every refresh, so changes made elsewhere appear on the
				// next timer tick.
				txt.text = string.Format("Timescale = {0:0.00}", Time.timeScale);
			}

			/// <summary>
			/// Steps by 0.5 and clamps to the range 0 to 100, so from 0.25 the left button gives 0
			/// and from 99.8 the right button gives 100.
			/// </summary>
			public void EditValue(bool increase)
			{
				float v = Time.timeScale + (0.5f * (increase ? 1 : -1));
				Time.timeScale = Mathf.Clamp(v, 0f, 100f);
				UpdateValue();
			}
		}

		/// <summary>
		/// Recycles the Text objects used for log lines. Returned boxes are deactivated and moved
		/// under a "pool" child of the given parent. When the pool is empty it builds
		/// LOG_SAVE_EVERY boxes at once.
		/// </summary>
		private class TextBoxPool
		{
			private GameObject holder;
			private List<GameObject> pool;
			private int count;

			public TextBoxPool(GameObject parent)
			{
				holder = new GameObject("pool");
				holder.transform.SetParent(parent.transform);
				holder.transform.localPosition = Vector3.zero;
				pool = new List<GameObject>();
			}

			/// <summary>
			/// Ignores null, which lets DeleteVisibleLog pass a record that never had a box.
			/// Reparenting under the pool holder takes the box out of the visible stack.
			/// </summary>
			public void AddObjectToPool(GameObject obj)
			{
				if (obj != null)
				{
					PutItemToPool(obj);
					obj.SetActive(false);
					obj.transform.SetParent(holder.transform);
				}
			}

			/// <summary>
			/// Takes from the end of the list. When empty, it fills a batch and calls itself once;
			/// the batch is never empty, so that call takes the first branch. The box comes back
			/// active but still parented under the pool holder.
			/// </summary>
			public GameObject GetObjectFromPool()
			{
				GameObject o = null;
				if (pool.Count > 0)
				{
					o = pool[pool.Count - 1];
					pool.RemoveAt(pool.Count - 1);
				}
				else
				{
					for (int i = LOG_SAVE_EVERY; i > 0; i--)
					{

						o = NewTextBox();
						PutItemToPool(o);
					}

					o = GetObjectFromPool();
				}
				o.SetActive(true);
				return o;
			}

			/// <summary>
			/// Resets the name, because CreateTextBox renames each box after its text.
			/// </summary>
			private void PutItemToPool(GameObject obj)
			{
				obj.name = "obj";
				pool.Add(obj);
			}

			/// <summary>
			/// Builds one inactive log line in 16-point Arial. Best fit is capped at 16, so long
			/// text shrinks but never grows. The top-left pivot makes localPosition y count down
			/// from the top of the content, and a black outline one pixel down-right adds contrast.
			/// </summary>
			public GameObject NewTextBox()
			{
				Font f = Resources.GetBuiltinResource(typeof(Font), "Arial.ttf") as Font;
				GameObject t = new GameObject("obj");
				t.AddComponent<Text>();
				t.GetComponent<Text>().font = f;
				t.GetComponent<Text>().raycastTarget = false;
				t.GetComponent<Text>().resizeTextForBestFit = true;
				t.GetComponent<Text>().fontSize = 16;
				t.GetComponent<Text>().resizeTextMaxSize = 16;
				t.GetComponent<Text>().lineSpacing = 0.8f;
				// Text requires a RectTransform, which Unity adds along with it; this check guards
				// the GetComponent calls below.
				if (!t.GetComponent<RectTransform>())
				{
					t.AddComponent<RectTransform>();
				}
				t.GetComponent<RectTransform>().pivot = new Vector2(0f, 1f);
				t.GetComponent<RectTransform>().anchorMax = new Vector2(0f, 1f);
				t.GetComponent<RectTransform>().anchorMin = new Vector2(0f, 1f);
				t.AddComponent<Outline>();
				t.GetComponent<Outline>().effectColor = Color.black;
				t.GetComponent<Outline>().effectDistance = new Vector2(1,-1);

				t.transform.SetParent(holder.transform);
				t.SetActive(false);

				return t;
			}
		}

		/// <summary>
		/// A struct, so it is copied on read, and changes must be stored back into textList by
		/// index. go is set only while the line is shown. rows sets both the box height and how far
		/// later lines are pushed down. bornTime 0 marks records loaded from PlayerPrefs.
		/// </summary>
		private struct ConsoleText
		{
			public float bornTime;
			public string text;
			public LogType type;
			public GameObject go;
			public int rows;
		}
	#endregion


	/// <summary>
	/// TempLog shows only lines younger than logLifetime, in a pane sized to fit them. FullLog
	/// shows every stored line in a scrollable pane half the screen high.
	/// </summary>
	public enum Mode
	{
		TempLog,
		FullLog
	}

	/// <summary>
	/// Pixel height of one text row; every offset and box height is a multiple of it.
	/// </summary>
	private const float LOG_HEIGHT = 18;
	/// <summary>
	/// Highest index that SaveLogs writes, so indices 0 to 100 are saved at most.
	/// </summary>
	private const int LOG_SAVE_MAX = 100;
	/// <summary>
	/// PrintMessage saves after every tenth stored line, and the pool grows by this many boxes at a
	/// time.
	/// </summary>
	private const int LOG_SAVE_EVERY = 10;
	private const float FPS_UPDATE_EVERY = 0.5f;

	private static CNSL _instance;

	[Header("Основные")]
	[SerializeField] private bool showOpenButton = true;
	/// <summary>
	/// When non-empty, HandleUnityLog drops any message that does not contain this text as an
	/// ordinal, case-sensitive match.
	/// </summary>
	[SerializeField] private string filter = string.Empty;
	/// <summary>
	/// Seconds of scaled Time.time that a line stays in the TempLog view.
	/// </summary>
	[SerializeField] [Range(0f, 20f)] private float logLifetime = 5f;
	[Header("Настройка логов")]
	[SerializeField] private bool writeOnlyError = false;
	/// <summary>
	/// Lets Error and Exception lines get a box even while the console is hidden.
	/// </summary>
	[SerializeField] private bool writeErrorsWhileHidden = false;
	/// <summary>
	/// Gates SaveLogs only; LoadLogs and DeleteLogs do not check it.
	/// </summary>
	[SerializeField] private bool saveLogs = false;
	[Header("Слушатели на переменные")]
	[SerializeField] [Range(0f, 5f)] private float updateVariableEvery = 0.2f;
	/// <summary>
	/// These three arrays are read once, by InitModules, so later edits add no cells.
	/// </summary>
	[SerializeField] public SystemVariableListener[] vSystems;
	[SerializeField] public VariableListener[] vListeners;
	[SerializeField] public ButtonAction[] vButtons;

	private Mode currentMode;
	/// <summary>
	/// True while hidden. Hiding makes ChangeMode show no lines, and PrintMessage then creates
	/// boxes only for allowed errors.
	/// </summary>
	private bool hided = false;
	/// <summary>
	/// The mode that SetVisible restores when the console is shown again.
	/// </summary>
	private Mode lastMode;
	private GameObject infoScrollView;
	private GameObject infoViewport;
	private GameObject infoContent;
	private List<ConsoleText> textList;
	/// <summary>
	/// Indices into textList of the lines that currently own a box, ordered oldest first, top to
	/// bottom.
	/// </summary>
	private List<int> visibleLogs;
	/// <summary>
	/// Counts down in unscaled seconds; the starting value of 0.1 makes the first refresh come soon
	/// after start.
	/// </summary>
	private float variableTimer = 0.1f;
	/// <summary>
	/// Last normalized vertical scroll position of the log ScrollRect, where 0 is the bottom.
	/// </summary>
	private float verticalLogPosition;
	private GameObject logScrollView;
	private GameObject logViewport;
	private GameObject logContent;
	private TextBoxPool textPool;
	private List<Module> moduleList;
	private FPSModule fpsModule;
	private TimeScaleModule timeScaleModule;
	private GameObject openButton;
	/// <summary>
	/// Tap state for the open button. dragTimer is -1 when idle; otherwise it holds the seconds
	/// left in the current 0.2 s tap window.
	/// </summary>
	private bool firstTap = false;
	private float dragTimer = -1f;

	#region Properties

		/// <summary>
		/// Returns the cached console, searching the scene with FindObjectOfType only while the
		/// cache is null; it returns null if no console exists.
		/// </summary>
		public static CNSL Instance
		{
			get
			{
				if (_instance == null)
					_instance = FindObjectOfType<CNSL>();
				return _instance;
			}
		}

	#endregion

	#region MonoBehaviour

		void Awake()
		{
			LoadLogs();
			InitLogHolder();
			InitInfoHolder();
			InitOpenButton();
			Application.logMessageReceived += HandleUnityLog;
			SetVisible(!showOpenButton);
		}

		void Update()
		{
			UpdateOpenButtonStuff();
			UpdateVariableListeners();
			UpdateLogs();
			UpdateInfo();
		}

	#endregion

	#region Timers update
		
		/// <summary>
		/// Runs the tap window down in unscaled time, so it still works at timeScale 0. Once the
		/// window passes zero, a pending tap is dropped and the idle value -1 is restored.
		/// </summary>
		void UpdateOpenButtonStuff()
		{
			if (dragTimer > 0f)
			{
				dragTimer -= Time.unscaledDeltaTime;
				if (dragTimer < 0f)
				{
					firstTap = false;
					dragTimer = -1f;
				}
			}
		}

		/// <summary>
		/// Every updateVariableEvery unscaled seconds, refreshes all modules in list order. With
		/// 0.2 s and frames of about 0.0167 s, that is roughly every twelfth call. moduleList must
		/// already have been built by InitInfoHolder.
		/// </summary>
		void UpdateVariableListeners()
		{
			if (variableTimer > 0f)
			{
				variableTimer -= Time.unscaledDeltaTime;
				if (variableTimer <= 0f)
				{
					variableTimer = updateVariableEvery;
					for (int i = 0; i < moduleList.Count; i++)
					{
						moduleList[i].UpdateValue();
					}
				}
			}
		}

		/// <summary>
		/// In TempLog, retires at most one expired line per call: the first visible index, which is
		/// the oldest. The textList bound check keeps a stale index from throwing.
		/// </summary>
		void UpdateLogs()
		{
			if (currentMode == Mode.TempLog)
			{
				if (visibleLogs.Count > 0 && textList.Count > visibleLogs[0])
				{
					// A line born at 12.0 with logLifetime 5 is removed on the first call after
					// Time.time passes 17.0.
					if (Time.time - textList[visibleLogs[0]].bornTime > logLifetime)
					{
						DeleteVisibleLog(0);
						UpdateLogPositions();
					}
				}
			}
		}

		/// <summary>
		/// Refreshes only the system modules that InitModules created; if neither was configured,
		/// it does nothing.
		/// </summary>
		void UpdateInfo()
		{
			if (fpsModule != null) fpsModule.UpdateValue();
			if (timeScaleModule != null) timeScaleModule.UpdateValue();
		}

		/// <summary>
		/// Counts quick clicks. From idle, the first click opens a 0.2 s window, a second click
		/// inside it arms firstTap and reopens the window, and a third click inside that window
		/// toggles visibility. A pause longer than the window resets the count through
		/// UpdateOpenButtonStuff.
		/// </summary>
		void OnOpenButtonDown(PointerEventData data)
		{
			if (!firstTap && dragTimer < 0f)
			{
				dragTimer = 0.2f;
			}

			else if (!firstTap)
			{
				firstTap = true;
				dragTimer = 0.2f;
			}

			else if (firstTap)
			{
				firstTap = false;
				dragTimer = -1f;
				// Passing hided shows the console when it is hidden; the button itself is active
				// only while the console is hidden.
				SetVisible(hided);
			}
		}

	#endregion

	#region  Init

		/// <summary>
		/// Creates a dark button one tenth of the screen in each dimension. It listens for
		/// PointerClick through an EventTrigger rather than a Button.
		/// </summary>
		void InitOpenButton()
		{
			openButton = new GameObject("OpenButton");
			openButton.AddComponent<RectTransform>();
			openButton.GetComponent<RectTransform>().sizeDelta = new Vector2(Screen.width * 0.1f, Screen.height * 0.1f);
			openButton.GetComponent<RectTransform>().pivot = new Vector2(1f, 1f);
			openButton.GetComponent<RectTransform>().anchorMax = new Vector2(1f, 1f);
			openButton.GetComponent<RectTransform>().anchorMin = new Vector2(1f, 1f);
			openButton.AddComponent<Image>();
			openButton.GetComponent<Image>().color = new Color(0f, 0f, 0, 0.5f);
			openButton.AddComponent<EventTrigger>();

			EventTrigger.Entry pdEvent = new EventTrigger.Entry();
			pdEvent.eventID = EventTriggerType.PointerClick;
			pdEvent.callback.AddListener((data) => { OnOpenButtonDown((PointerEventData)data); });		
			openButton.GetComponent<EventTrigger>().triggers.Add(pdEvent);		

			openButton.transform.SetParent(transform);
			// Sets the world position after parenting: x at the right screen edge and y at 90% of
			// the height. This matches pixels under a Screen Space - Overlay canvas, and with the
			// top-right pivot it places the button just below the top tenth.
			openButton.transform.position = new Vector3(Screen.width, Screen.height * 0.9f, 0f);
		}

		/// <summary>
		/// Stacks the shown boxes from the top, each offset by LOG_HEIGHT times the rows above it.
		/// Lines of 1, 3 and 2 rows land at y 0, -18 and -72, and the content becomes 108 high.
		/// FullLog keeps the view half the screen high so it scrolls, while TempLog sizes the view
		/// to fit the content.
		/// </summary>
		void UpdateLogPositions()
		{

			int localNum = 0;
			for (int i = 0; i < visibleLogs.Count; i++)
			{ 
				ConsoleText ct = textList[visibleLogs[i]];	
				// A null box is skipped, but its rows still advance the offset.
				if (ct.go != null) textList[visibleLogs[i]].go.transform.localPosition = new Vector3(0, -LOG_HEIGHT * localNum, 0);
				localNum += textList[visibleLogs[i]].rows;
			}

			if (currentMode == Mode.FullLog)
			{
				Vector3 viewSize = logContent.GetComponent<RectTransform>().sizeDelta;
				viewSize.y = localNum * LOG_HEIGHT;
				logContent.GetComponent<RectTransform>().sizeDelta = viewSize;
				viewSize.y = Screen.height / 2;
				logScrollView.GetComponent<RectTransform>().sizeDelta = viewSize;
				logViewport.GetComponent<RectTransform>().sizeDelta = viewSize;
			}
			else if (currentMode == Mode.TempLog)
			{
				Vector3 viewSize = logContent.GetComponent<RectTransform>().sizeDelta;
				viewSize.y = localNum * LOG_HEIGHT;	
				logContent.GetComponent<RectTransform>().sizeDelta = viewSize;
				logScrollView.GetComponent<RectTransform>().sizeDelta = viewSize;
				logViewport.GetComponent<RectTransform>().sizeDelta = viewSize;
			}

			// When the view was at or near the bottom, it snaps back to the bottom, so new lines
			// stay in sight while a user scrolled higher up is left where they are.
			if (verticalLogPosition <= 0.05f) {
				logScrollView.GetComponent<ScrollRect>().verticalNormalizedPosition = 0;
				verticalLogPosition = 0;
			}
		}

		/// <summary>
		/// Builds ScrollRect, then a masked Viewport, then Content, all pivoted top-left at 90% of
		/// screen width and half its height, and creates the text pool under Content. It must run
		/// before PrintMessage, ChangeMode or UpdateLogPositions, which all use these fields.
		/// </summary>
		void InitLogHolder()
		{
			logScrollView = new GameObject("Scroll Log View");
			logScrollView.AddComponent<RectTransform>();
			logScrollView.GetComponent<RectTransform>().sizeDelta = new Vector2(Screen.width * 0.9f, Screen.height / 2);
			logScrollView.GetComponent<RectTransform>().pivot = new Vector2(0f, 1f);
			logScrollView.GetComponent<RectTransform>().anchorMax = new Vector2(0f, 1f);
			logScrollView.GetComponent<RectTransform>().anchorMin = new Vector2(0f, 1f);
			logScrollView.AddComponent<ScrollRect>();
			logScrollView.GetComponent<ScrollRect>().horizontal = false;
			logScrollView.GetComponent<ScrollRect>().onValueChanged.AddListener(OnSliderMoveTo);
			logScrollView.AddComponent<Image>();
			logScrollView.GetComponent<Image>().raycastTarget = false;
			logScrollView.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0.2f); 
			logScrollView.transform.SetParent(transform);
			logScrollView.transform.position = new Vector3(0f, Screen.height, 0f); 


			logViewport = new GameObject("Viewport");
			logViewport.AddComponent<RectTransform>();
			logViewport.GetComponent<RectTransform>().sizeDelta =  new Vector2(logScrollView.GetComponent<RectTransform>().sizeDelta.x, logScrollView.GetComponent<RectTransform>().sizeDelta.y);
			logViewport.GetComponent<RectTransform>().pivot = new Vector2(0f, 1f);
			logViewport.GetComponent<RectTransform>().anchorMax = new Vector2(0f, 1f);
			logViewport.GetComponent<RectTransform>().anchorMin = new Vector2(0f, 1f);
			// Mask clips children to the viewport's Image. The near-zero alpha keeps that graphic,
			// and ChangeMode switches its raycastTarget so the viewport catches drags in FullLog.
			logViewport.AddComponent<Mask>();
			logViewport.AddComponent<Image>();
			logViewport.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0.01f); 
			logViewport.transform.SetParent(logScrollView.transform);
			logViewport.transform.localPosition = new Vector3(0f, 0f, 0f); 

			logContent = new GameObject("Content");
			logContent.AddComponent<RectTransform>();
			// Content height starts at 0 and is resized by UpdateLogPositions as lines arrive.
			logContent.GetComponent<RectTransform>().sizeDelta =  new Vector2(logViewport.GetComponent<RectTransform>().sizeDelta.x, 0f);
			logContent.GetComponent<RectTransform>().pivot = new Vector2(0f, 1f);
			logContent.GetComponent<RectTransform>().anchorMax = new Vector2(0f, 1f);
			logContent.GetComponent<RectTransform>().anchorMin = new Vector2(0f, 1f);
			logContent.transform.SetParent(logViewport.transform);
			logContent.transform.localPosition = new Vector3(0f, 0f, 0f); 

			logScrollView.GetComponent<ScrollRect>().viewport = logViewport.GetComponent<RectTransform>();
			logScrollView.GetComponent<ScrollRect>().content = logContent.GetComponent<RectTransform>();

			textPool = new TextBoxPool(logContent);

		}

		void OnSliderMoveTo(Vector2 t)
		{
			verticalLogPosition = t.y;
		}
		
		/// <summary>
		/// Replaces textList and visibleLogs with empty lists, so it must run before anything
		/// prints. If a saved count exists, each saved line is added with bornTime 0 and no box, so
		/// TempLog skips it and only FullLog shows it.
		/// </summary>
		void LoadLogs()
		{						
			textList = new List<ConsoleText>();	
			visibleLogs = new List<int>();
			
			// -1 means nothing was saved, and a saved 0 adds nothing either.
			int num = PlayerPrefs.GetInt("Console_logCount", -1);
			if (num < 0) return;
			for (int i = 0; i < num; i++)
			{
				textList.Add(
					CreateConsoleText(
						PlayerPrefs.GetString("Console_log" + i),
						(LogType)PlayerPrefs.GetInt("Console_type" + i),
						PlayerPrefs.GetInt("Console_rows" + i),
						null,
						0f
					));
			}
		}
		
		/// <summary>
		/// Returns true to reject. With filter "AI", "AI ready" is kept and "Path found" is
		/// dropped; an empty filter keeps everything.
		/// </summary>
		bool Filtering(string logString)
		{
			return (filter != string.Empty && !logString.Contains(filter));
		}
		
		/// <summary>
		/// Matches the parameter list of Unity's log callback. In debug builds it appends file and
		/// line references from up to two stack frames, and it always appends the scaled time.
		/// </summary>
		void HandleUnityLog(string logString, string stackTrace, LogType type)
		{
			if (Filtering(logString))
			{
				return;
			}
			string suffix = string.Empty;
			bool doExtendedInfo = false;

			if (Debug.isDebugBuild || doExtendedInfo)
			{	
				suffix += " // ";
				// Each of the first two trace lines is split on '/' and ')', and the
				// second-to-last piece is kept when there are more than three. "Foo:Bar () (at
				// Assets/Scripts/Foo.cs:42)" ends in "Foo.cs:42" and an empty piece, so
				// "Foo.cs:42" is kept. A trace of one line gives only that line.
				string[] stacks = stackTrace.Split('\n');
				for (int i = 0; i < Mathf.Min(2, stacks.Length); i++)
				{
					string stack = stacks[i];
					string[] splitStack = stack.Split('/', ')');
					if (splitStack.Length > 3)
					{
						suffix += splitStack[splitStack.Length - 2] + ", ";					
					}
				}
			}
				
			// Truncates to tenths, so a time of 12.37 s gives "time: 12.3s.".
			suffix += "// time: " + (Mathf.Floor(Time.time * 10f) / 10f).ToString() + "s.";  
			PrintMessage(logString + suffix, type);
		}
			
		/// <summary>
		/// Takes a box from the pool and sizes it to the content width by LOG_HEIGHT times rows. It
		/// colours the text at 70% alpha: red for Error and Exception, yellow for Warning and
		/// Assert, white otherwise. The caller must reparent it under logContent.
		/// </summary>
		GameObject CreateTextBox(int rows, string text, LogType type)
		{
			GameObject t = textPool.GetObjectFromPool();
			t.GetComponent<Text>().text = text;
			t.GetComponent<RectTransform>().sizeDelta = new Vector2(logContent.GetComponent<RectTransform>().sizeDelta.x, LOG_HEIGHT * rows);
			Color c = Color.white;
			if (type == LogType.Error || type == LogType.Exception)
			{
				c = Color.red;
			}
			else if (type == LogType.Warning || type == LogType.Assert)
			{
				c = Color.yellow;
			}
			else if (type == LogType.Log)
			{
				c = Color.white;
			}
			c.a = 0.7f;
			t.GetComponent<Text>().color = c;
			// Names the object after its type and text so lines can be told apart in the scene
			// hierarchy.
			t.name = type.ToString() + "Log: " + text;
			return t;
		}

		ConsoleText CreateConsoleText(string text, LogType type, int rows, GameObject go, float bornTime)
		{
			ConsoleText ct = new ConsoleText();
			ct.bornTime = bornTime;
			ct.text = text;
			ct.type = type;
			ct.rows = rows;
			ct.go = go;
			return ct;
		}

		/// <summary>
		/// Builds the module column like the log holder, but one tenth of the screen wide at the
		/// right edge. A GridLayoutGroup sets each cell to the column width by a tenth of the
		/// screen height. It must run before SetVisible and the timer methods.
		/// </summary>
		void InitInfoHolder()
		{
			infoScrollView = new GameObject("Scroll Info View");
			infoScrollView.AddComponent<RectTransform>();
			infoScrollView.GetComponent<RectTransform>().sizeDelta = new Vector2(Screen.width * 0.1f, Screen.height / 2);
			infoScrollView.GetComponent<RectTransform>().pivot = new Vector2(0f, 1f);
			infoScrollView.GetComponent<RectTransform>().anchorMax = new Vector2(0f, 1f);
			infoScrollView.GetComponent<RectTransform>().anchorMin = new Vector2(0f, 1f);
			infoScrollView.AddComponent<ScrollRect>();
			infoScrollView.GetComponent<ScrollRect>().horizontal = false;
			infoScrollView.AddComponent<Image>();
			infoScrollView.GetComponent<Image>().raycastTarget = false;
			infoScrollView.GetComponent<Image>().color = new Color(0f, 0f, 0f, 0.2f); 
			infoScrollView.transform.SetParent(transform);
			// Places the top-left-pivoted view one column width in from the right, so it sits
			// flush against the right edge.
			infoScrollView.transform.position = new Vector3(Screen.width - infoScrollView.GetComponent<RectTransform>().sizeDelta.x, Screen.height, 0f); 


			infoViewport = new GameObject("Viewport");
			infoViewport.AddComponent<RectTransform>();
			infoViewport.GetComponent<RectTransform>().sizeDelta =  new Vector2(infoScrollView.GetComponent<RectTransform>().sizeDelta.x, infoScrollView.GetComponent<RectTransform>().sizeDelta.y);
			infoViewport.GetComponent<RectTransform>().pivot = new Vector2(0f, 1f);
			infoViewport.GetComponent<RectTransform>().anchorMax = new Vector2(0f, 1f);
			infoViewport.GetComponent<RectTransform>().anchorMin = new Vector2(0f, 1f);
			infoViewport.AddComponent<Mask>();
			infoViewport.AddComponent<Image>();
			infoViewport.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0.01f); 
			infoViewport.transform.SetParent(infoScrollView.transform);
			infoViewport.transform.localPosition = new Vector3(0f, 0f, 0f); 

			infoContent = new GameObject("Content");
			infoContent.AddComponent<RectTransform>();
			infoContent.GetComponent<RectTransform>().sizeDelta =  new Vector2(infoViewport.GetComponent<RectTransform>().sizeDelta.x, 0f);
			infoContent.GetComponent<RectTransform>().pivot = new Vector2(0f, 1f);
			infoContent.GetComponent<RectTransform>().anchorMax = new Vector2(0f, 1f);
			infoContent.GetComponent<RectTransform>().anchorMin = new Vector2(0f, 1f);
			infoContent.transform.SetParent(infoViewport.transform);
			infoContent.transform.localPosition = new Vector3(0f, 0f, 0f); 

			Vector2 cellSize = new Vector2(infoViewport.GetComponent<RectTransform>().sizeDelta.x, Screen.height * 0.1f);
			infoContent.AddComponent<GridLayoutGroup>();
			infoContent.GetComponent<GridLayoutGroup>().cellSize = cellSize;

			infoScrollView.GetComponent<ScrollRect>().viewport = infoViewport.GetComponent<RectTransform>();
			infoScrollView.GetComponent<ScrollRect>().content = infoContent.GetComponent<RectTransform>();

			InitModules(cellSize);
		}

		/// <summary>
		/// Adds cells in grid order: the Hide and Change mode buttons, then system modules, then
		/// watched variables, then user buttons. The content height becomes cell height times the
		/// module count, which lets the column scroll when it overflows.
		/// </summary>
		void InitModules(Vector2 cellSize)
		{
			moduleList = new List<Module>();
			Module newModule;

			ButtonAction hider = new ButtonAction();
			hider.buttonText = "Hide console";
			hider.action = new UnityEvent();
			hider.action.AddListener(delegate () { //hide console
				SetVisible(false);
			});
			newModule = new ButtonModule(hider, cellSize);
			newModule.UpdateValue();
			newModule.go.transform.SetParent(infoContent.transform);
			moduleList.Add(newModule);


			ButtonAction changer = new ButtonAction();
			changer.buttonText = "Change mode";
			changer.action = new UnityEvent();
			changer.action.AddListener(delegate () { //change mode
				// Toggles between modes. From TempLog, 0 + 1 gives FullLog; from FullLog, Min(2,
				// 1) equals the current mode, so it wraps to TempLog.
				Mode m = (Mode)Mathf.Min((int)currentMode + 1, 1);
				if (currentMode == m) m = Mode.TempLog;
				ChangeMode(m);
			});
			newModule = new ButtonModule(changer, cellSize);
			newModule.UpdateValue();
			newModule.go.transform.SetParent(infoContent.transform);
			moduleList.Add(newModule);


			for (int i = 0; i < vSystems.Length; i++)
			{
				switch (vSystems[i].type)
				{
					case SystemVariableType.TimeScale:
					{
						// Only one cell of each system kind may exist. A duplicate logs an error
						// and continue skips the shared steps below, so no cell is added for it.
						if (timeScaleModule != null) { Debug.LogError("TimeScaleModule already exist"); continue; }
						timeScaleModule = new TimeScaleModule(cellSize);
						newModule = timeScaleModule;
						break;
					}
					default:
					{
						if (fpsModule != null) { Debug.LogError("FPSModule already exist"); continue; }
						fpsModule = new FPSModule(cellSize);
						newModule = fpsModule;
						break;
					}
				}
				// Assigned after construction, because the system module constructors take no
				// Info.
				newModule.info = vSystems[i];
				newModule.UpdateValue();
				newModule.go.transform.SetParent(infoContent.transform);
				moduleList.Add(newModule);
			}

			for (int i = 0; i < vListeners.Length; i++)
			{
				if (vListeners[i].type == VariableType.String)
				{
					newModule = new TextModule(vListeners[i], cellSize);
				}
				else
				{
					newModule = new EditableModule(vListeners[i], cellSize);
				}
				newModule.UpdateValue();
				newModule.go.transform.SetParent(infoContent.transform);
				moduleList.Add(newModule);
			}

			for (int i = 0; i < vButtons.Length; i++)
			{
				newModule = new ButtonModule(vButtons[i], cellSize);
				newModule.UpdateValue();
				newModule.go.transform.SetParent(infoContent.transform);
				moduleList.Add(newModule);
			}

			infoContent.GetComponent<RectTransform>().sizeDelta = new Vector2(infoViewport.GetComponent<RectTransform>().sizeDelta.x, cellSize.y * moduleList.Count);
		}

	#endregion

		/// <summary>
		/// Returns the box of the num-th shown line to the pool, then writes the cleared copy back
		/// into textList, which the struct requires. Only the index is dropped; the record stays in
		/// textList.
		/// </summary>
		void DeleteVisibleLog(int num)
		{
			ConsoleText t = textList[visibleLogs[num]];
			textPool.AddObjectToPool(t.go);
			t.go = null;
			textList[visibleLogs[num]] = t;
			visibleLogs.RemoveAt(num);
		}

		/// <summary>
		/// Deletes the saved keys for every index below the saved count. With no count key, GetInt
		/// returns 0 and only the count key is removed. Lines in memory are untouched.
		/// </summary>
		public void DeleteLogs()
		{
			int num = PlayerPrefs.GetInt("Console_logCount");
			PlayerPrefs.DeleteKey("Console_logCount");
			for (int i = 0; i < num; i++)
			{
				PlayerPrefs.DeleteKey("Console_log" + i);
				PlayerPrefs.DeleteKey("Console_type" + i);
				PlayerPrefs.DeleteKey("Console_rows" + i);
			}
		}

		/// <summary>
		/// Runs only when saveLogs is set. It writes the newest lines, at most 101, as entries 0 up
		/// to their count, and that count. With 30 lines it writes all 30, with 250 the last 101, and
		/// with none it writes only the count.
		/// </summary>
		public void SaveLogs()
		{
			if (saveLogs)
			{
				int saved = Mathf.Min(LOG_SAVE_MAX + 1, textList.Count), first = textList.Count - saved;
				PlayerPrefs.SetInt("Console_logCount", saved);
				for (int i = saved - 1; i >= 0; i--)
				{
					PlayerPrefs.SetString("Console_log" + i, textList[first + i].text);
					PlayerPrefs.SetInt("Console_type" + i, (int)textList[first + i].type);
					PlayerPrefs.SetInt("Console_rows" + i, textList[first + i].rows);
				}
			}
		}

		/// <summary>
		/// Saves the logs, returns every shown box to the pool, then rebuilds visibleLogs and the
		/// boxes for the requested mode. It finally restacks everything with currentMode set to the
		/// requested mode.
		/// </summary>
		public void ChangeMode(Mode mode)
		{
			currentMode = mode;
			if (hided) 
			{
				currentMode = Mode.TempLog;
			}
			SaveLogs();
			int i = 0;
			while (visibleLogs.Count > 0)
			{
				DeleteVisibleLog(0);
				i++;
			}
			switch (mode)
			{
				case Mode.TempLog:
				{
					visibleLogs = new List<int>();
					if (!hided)
					{
						// Walks from newest to oldest, skips loaded records, and stops at the
						// first expired line. With lifetime 5 at time 20, lines born at 12, 16 and
						// 18 give the indices of 18 and 16, then stop at 12.
						for (int logIndex = textList.Count - 1; logIndex >= 0; logIndex--)
						{
							if (textList[logIndex].bornTime != 0)
							{
								if (textList[logIndex].bornTime + logLifetime < Time.time)
								{
									break;
								}
								visibleLogs.Add(logIndex);
							}
						}
					}

					// The walk collected indices newest first, so reversing restores the
					// oldest-first order that UpdateLogs relies on.
					visibleLogs.Reverse();
					for (int logIndex = 0; logIndex < visibleLogs.Count; logIndex++)
					{
						ConsoleText ct = textList[visibleLogs[logIndex]];
						ct.go = CreateTextBox(textList[visibleLogs[logIndex]].rows, textList[visibleLogs[logIndex]].text, textList[visibleLogs[logIndex]].type);
						ct.go.transform.SetParent(logContent.transform);
						textList[visibleLogs[logIndex]] = ct;
					}
					// Clicks pass through the short TempLog pane to whatever lies behind it.
					logViewport.GetComponent<Image>().raycastTarget = false;
					break;
				}
				case Mode.FullLog:
				{
					visibleLogs = new List<int>();
					// Every stored line, loaded ones included, gets a box; the pool grows in
					// batches of ten as needed.
					for (int logIndex = 0; logIndex < textList.Count; logIndex++)
					{
						ConsoleText ct = textList[logIndex];
						ct.go = CreateTextBox(textList[logIndex].rows, textList[logIndex].text, textList[logIndex].type);
						ct.go.transform.SetParent(logContent.transform);
						textList[logIndex] = ct;
						visibleLogs.Add(logIndex);
					}
					// The viewport catches pointer input here, so the full list can be dragged to
					// scroll.
					logViewport.GetComponent<Image>().raycastTarget = true;
					break;
				}
			}
			currentMode = mode;
			UpdateLogPositions();
		}

		/// <summary>
		/// Shows or hides the info column, with the open button set the opposite way. Hiding
		/// remembers the mode and drops to TempLog, which shows no lines while hidden; showing
		/// restores the remembered mode. It needs InitOpenButton and InitInfoHolder to have run.
		/// </summary>
		public void SetVisible(bool show)
		{
			infoScrollView.SetActive(show);
			hided = !show;
			openButton.SetActive(hided);
			if (hided)
			{
				lastMode = currentMode;
				ChangeMode(Mode.TempLog);
			}
			else
			{
				ChangeMode(lastMode);
			}
			UpdateLogPositions();
		}

		public void PrintMessage(string text)
		{
			PrintMessage(text, LogType.Log);
		}

		/// <summary>
		/// Stores every message that passes the error-only check. A box is made only when the
		/// console is shown, or for errors while hidden if writeErrorsWhileHidden is set. rows
		/// counts the '\n'-separated pieces, so "a\nb\nc" takes three rows.
		/// </summary>
		public void PrintMessage(string text, LogType type)
		{
			if (writeOnlyError)
			{
				if (type != LogType.Exception && type != LogType.Error)
					return;
			}
			int rows = text.Split('\n').Length;
			GameObject t = null;
			if (!hided || (writeErrorsWhileHidden && (type == LogType.Exception || type == LogType.Error)))
			{				
				t = CreateTextBox(rows, text, type);		
				t.transform.SetParent(logContent.transform);
				// The index is taken before the record is appended, so it equals the new record's
				// position in textList.
				visibleLogs.Add(textList.Count);
			}
			textList.Add(CreateConsoleText(text, type, rows, t, Time.time));
			// Saves when the count reaches 10, 20, 30 and so on.
			if (textList.Count % LOG_SAVE_EVERY == 0) SaveLogs();
			UpdateLogPositions();
		}
}
