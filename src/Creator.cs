/*
 * Drives a placement preview for buildable items. The component's own mesh follows a target point
 * on a snapped grid, while a separate object, obj, is the thing actually placed. UpdateObj2 starts
 * a session by copying mesh, scale and offsets from a prefab's ReferenceOnMeshFilter and adding a
 * trigger collider; objtype must also be set before the buttons show. Each frame Update toggles
 * the buttons, recolors the preview through canBuild and repositions it through UpdateObj.
 * Downward and center-screen raycasts and the trigger callbacks latch obj onto CreatorMeshPlace
 * slots. CreateObj or CancelCreate ends the session through CloseCreator, which resets the shared
 * state.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Creator : MonoBehaviour
{
    [Header("References")]
    public AudioSource soundBuild;

    public GameObject btnCreator;
    public GameObject btnCreatorCancel;
    public GameObject horizontalSlider;
    public GameObject verticalSlider;

    [Header("other")]
    public float fbGridSize = 0f;
    /// <summary>
    /// Item ID being placed; while it is empty or a single space there is no session, and Update
    /// hides both buttons.
    /// </summary>
    public string objtype;
    /// <summary>
    /// Object that is actually placed; slots move it directly, and otherwise CreateObj copies the
    /// preview transform onto it.
    /// </summary>
    public GameObject obj;
    public Transform target;
    /// <summary>
    /// On marks a placeable preview and Of a blocked one; canBuild and UpdateObj swap between them.
    /// </summary>
    public Material On;
    public Material Of;
    float snapStep;
    MeshFilter meshFilter;
    MeshRenderer meshRenderer;
    Slider hSlide;
    Slider vSlide;

    public Vector3 offsetPosition;
    public Vector3 offsetRotation;
    public Vector3 offsetScale;

    public string type;
    /// <summary>
    /// Whether CreateObj may place; set by UpdateObj2, by slot hits and by the boat water checks.
    /// </summary>
    public bool canbuild = false;
    private Vector3 closerObj;

    public bool findparent = false;
    public buildMode buildMode;

    /// <summary>
    /// True while obj is latched onto a slot, so CreateObj leaves obj's position and rotation as
    /// the slot set them.
    /// </summary>
    public bool FloorBuild = false;
    /// <summary>
    /// Set true at the end of each UpdateObj that runs through; the water early return clears it,
    /// and the low-boat early return leaves it unchanged.
    /// </summary>
    public bool buildNow = false;
    public bool isSlotBuild = false;

    /// <summary>
    /// Slot that obj is parented to and marked full on CreateObj; it is stored only for an empty
    /// slot in floor-only mode.
    /// </summary>
    CreatorMeshPlace placeMesh;
    /// <summary>
    /// Matched against each slot's possibleTag in FindAllFloor; CloseCreator sets it to "-1".
    /// </summary>
    string buildTag;
    public LayerMask lms;
    GameController gc;
    public GeneralItem boat;
    /// <summary>
    /// Zero scale keeps the preview invisible until UpdateObj2 copies a prefab's scale; the buttons
    /// and sliders likewise start hidden.
    /// </summary>
    void Awake()
    {
        gc = GameController.Instance;
        transform.localScale = Vector3.zero;
        btnCreator.SetActive(false);
        horizontalSlider.SetActive(false);
        verticalSlider.SetActive(false);
        snapStep = fbGridSize * 2;
        meshFilter = GetComponent<MeshFilter>();
        meshRenderer = GetComponent<MeshRenderer>();
        hSlide = horizontalSlider.GetComponent<Slider>();
        vSlide = verticalSlider.GetComponent<Slider>();

        objtype = string.Empty;

    }
    /// <summary>
    /// True only when a boat item is assigned and the given ID equals its itemID.
    /// </summary>
    bool IsBoat(string type)
    {
        if (boat == null)
        {
            return false;
        }
        return type == boat.itemID;
    }
    /// <summary>
    /// Snaps the preview transform tr to the grid, turns it by the horizontal slider and lifts it
    /// above what lies below, then lets a center-screen hit latch obj onto a slot.
    /// </summary>
    private void UpdateObj(string it, Transform tr, int k = 2)
    {
        snapStep = fbGridSize * k;
        // Each slider step is 45 degrees around Y, so a value of 2 gives 90 plus offsetRotation.y;
        // X and Z come straight from the offsets.
        tr.eulerAngles = new Vector3(offsetRotation.x, hSlide.value * 45 + offsetRotation.y, offsetRotation.z);
        // Round(x / snapStep) * snapStep snaps each axis; with snapStep = 1, x = 3.6 becomes 4. If
        // fbGridSize is 0, snapStep is 0 and the division gives NaN.
        tr.position = new Vector3(Mathf.Round(target.position.x / snapStep) * snapStep, Mathf.Round(target.position.y / snapStep) * snapStep, Mathf.Round(target.position.z / snapStep) * snapStep);
        if (IsBoat(objtype))
        {
            // A boat at or below height 0 is pinned just under the surface and everything after is
            // skipped.
            if (tr.position.y <= 0)
            {
                tr.position = new Vector3(tr.position.x, -0.1f, tr.position.z);
                return;
            }
        }
        if (buildMode != buildMode.OnlyFloorCraft)
        {
            // Casts straight down with no length limit; the zero up-vector term adds nothing to
            // the start point.
            if (Physics.Raycast(tr.position + Vector3.up * 0, Vector3.down, out RaycastHit hit))
            {
                // Layer 4 below blocks any non-boat: the preview switches to Of and buildNow is
                // cleared for canBuild.
                if (hit.collider.gameObject.layer == 4 && IsBoat(objtype) == false)
                {
                    buildNow = false;
                    meshRenderer.material = Of;
                    return;
                }
                // Example: a hit at y 3, bounds extents 0.5 and vertical slider 1 give 0.8 + 3 +
                // 0.5 = 4.3.
                tr.localPosition = new Vector3(tr.localPosition.x, (1.2f - vSlide.value * 0.4f) + hit.point.y + meshRenderer.bounds.extents.y, tr.localPosition.z);//нужно выставить высоту объекта над поверхностью

            }
            tr.position += offsetPosition;//добавочный оффсет
        }
        if (buildMode != buildMode.None)
        {
            // Center-of-screen ray reaching at most 10 units; a CreatorMeshPlace hit latches obj
            // the same way OnTriggerEnter does.
            if (Physics.Raycast(Camera.main.ScreenPointToRay(new Vector3(Screen.width / 2, Screen.height / 2, 0)), out RaycastHit hit, 10f))
            {
                if (hit.collider.gameObject.layer == 4 && IsBoat(objtype) == false)
                {
                    buildNow = false;
                    meshRenderer.material = Of;
                    return;
                }
                CreatorMeshPlace cmp = hit.collider.GetComponent<CreatorMeshPlace>();
                if (cmp != null)
                {
                    // In floor-only mode a slot is taken only while it is empty; any other place,
                    // or any place in other modes, is taken at once and the preview mesh is
                    // hidden.
                    if (cmp.isSlot && buildMode == buildMode.OnlyFloorCraft)
                    {
                        if (cmp.isEmpty)
                        {
                            canbuild = true;
                            FloorBuild = true;
                            obj.transform.position = hit.collider.transform.position;
                            obj.transform.rotation = hit.collider.transform.rotation;
                            btnCreator.SetActive(true);
                            GetComponent<MeshRenderer>().enabled = false;
                            isSlotBuild = true;
                            placeMesh = cmp;
                        }
                    }
                    else
                    {
                        canbuild = true;
                        FloorBuild = true;
                        obj.transform.position = hit.collider.transform.position;
                        obj.transform.rotation = hit.collider.transform.rotation;
                        btnCreator.SetActive(true);
                        GetComponent<MeshRenderer>().enabled = false;
                    }
                }


            }
        }
        // Reached only when no early return fired, including right after a slot latch.
        buildNow = true;
    }


    /// <summary>
    /// Shows and enables each slot whose mesh list holds the preview mesh, matched by name plus "
    /// Instance", and hides the others, then redoes the choice by build tag.
    /// </summary>
    public void FindAllFloor()
    {
        CreatorMeshPlace[] allfloors = FindObjectsOfType<CreatorMeshPlace>();
        for (int i = 0; i < allfloors.Length; i++)
        {
            for (int x = 0; x < allfloors[i].meshes.Length; x++)
            {
                if (allfloors[i].meshes[x].name + " Instance" == meshFilter.mesh.name)
                {
                    allfloors[i].GetComponent<MeshRenderer>().enabled = true;
                    allfloors[i].GetComponent<BoxCollider>().enabled = true;
                    break;
                }
                else
                {
                    allfloors[i].GetComponent<BoxCollider>().enabled = false;
                    allfloors[i].GetComponent<MeshRenderer>().enabled = false;
                }
            }
            // This tag pass runs second, so whenever possibleTag is non-empty its outcome decides
            // the final state: a slot stays enabled only if some tag equals buildTag.
            for (int k = 0; k < allfloors[i].possibleTag.Length; k++)
            {
                if (allfloors[i].possibleTag[k] == buildTag)
                {
                    allfloors[i].GetComponent<MeshRenderer>().enabled = true;
                    allfloors[i].GetComponent<BoxCollider>().enabled = true;
                    break;
                }
                else
                {
                    allfloors[i].GetComponent<BoxCollider>().enabled = false;
                    allfloors[i].GetComponent<MeshRenderer>().enabled = false;
                }
            }

        }
    }
    /// <summary>
    /// Update calls this before UpdateObj, so it reads the flags left by the previous frame: green
    /// with the build button when both hold, red when only buildNow holds, and the button hidden
    /// when buildNow is false.
    /// </summary>
    public void canBuild()
    {
        if (buildNow)
        {
            if (canbuild)
            {
                meshRenderer.material = On;

                btnCreator.SetActive(true);
            }
            else
            {
                meshRenderer.material = Of;

            }
        }
        else
        {
            btnCreator.SetActive(false);
        }
    }
    /// <summary>
    /// Starts a session from prefab obj in the given mode; objtype is not set here, and obj inside
    /// this method is the parameter, not the field.
    /// </summary>
    public void UpdateObj2(GameObject obj, buildMode bMode)
    {
        GetComponent<MeshRenderer>().enabled = true;
        this.buildMode = bMode;
        // This trigger box feeds OnTriggerEnter and OnTriggerExit; CloseCreator destroys it, so
        // each session adds exactly one.
        BoxCollider box = gameObject.AddComponent<BoxCollider>();
        box.isTrigger = true;
        box.size = new Vector3(1.1f, 1.1f, 1.1f);
        meshFilter.mesh = obj.GetComponent<ReferenceOnMeshFilter>().Mesh.sharedMesh;
        transform.localScale = obj.transform.localScale;
        transform.rotation = obj.transform.rotation;
        offsetPosition = obj.GetComponent<ReferenceOnMeshFilter>().offsetPosition;
        offsetRotation = obj.GetComponent<ReferenceOnMeshFilter>().offsetRotation;
        offsetScale = obj.GetComponent<ReferenceOnMeshFilter>().offsetScale;
        buildTag = obj.GetComponent<ReferenceOnMeshFilter>().buildTag;
        // Must follow the mesh and buildTag assignments, because FindAllFloor compares against
        // both.
        FindAllFloor();

        // Hides the prefab's SetOff target for the preview; CreateObj turns the SetOff target
        // under the field obj back on.
        if (obj.GetComponentInChildren<SetOff>())
        {
            obj.GetComponentInChildren<SetOff>().setObject.SetActive(false);
        }
        // Floor-only mode waits for an empty slot; other modes may build at once, except a boat,
        // which waits for water in OnTriggerEnter.
        if (buildMode == buildMode.OnlyFloorCraft)
        {
            canbuild = false;
        }
        else
        {
            canbuild = true;
            if (IsBoat(objtype))
            {
                canbuild = false;
            }
        }
    }
    /// <summary>
    /// The order matters: the objtype check shows the buttons, the floor-only check and canBuild
    /// may then hide the build button, and UpdateObj runs last, only while obj exists.
    /// </summary>
    private void Update()
    {


        if (objtype == string.Empty || objtype == " ")
        {
            FloorBuild = false;
            btnCreator.SetActive(false);
            btnCreatorCancel.SetActive(false);

        }
        else
        {
            btnCreator.SetActive(true);
            btnCreatorCancel.SetActive(true);
        }

        if (buildMode == buildMode.OnlyFloorCraft && !FloorBuild)
        {
            btnCreator.SetActive(false);
        }
        canBuild();
        if (obj)
        {
            UpdateObj(objtype, transform, 2);
        }


    }

    /// <summary>
    /// Latches obj onto a slot the trigger touches, using the same rules as the center-screen ray
    /// in UpdateObj.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if (buildMode != buildMode.None)
        {
            CreatorMeshPlace cmp = other.gameObject.GetComponent<CreatorMeshPlace>();
            if (cmp != null)
            {
                if (cmp.isSlot && buildMode == buildMode.OnlyFloorCraft)
                {
                    if (cmp.isEmpty)
                    {
                        canbuild = true;
                        FloorBuild = true;
                        obj.transform.position = other.transform.position;
                        obj.transform.rotation = other.transform.rotation;
                        btnCreator.SetActive(true);
                        GetComponent<MeshRenderer>().enabled = false;
                        isSlotBuild = true;
                        placeMesh = cmp;
                    }
                }
                else
                {
                    canbuild = true;
                    FloorBuild = true;
                    obj.transform.position = other.transform.position;
                    obj.transform.rotation = other.transform.rotation;
                    btnCreator.SetActive(true);
                    GetComponent<MeshRenderer>().enabled = false;
                }
            }
        }
        // The boat check runs after the slot logic and can override it: water allows building, and
        // any layer other than Water or Player forbids it.
        if (IsBoat(objtype))
        {

            if (other.gameObject.layer == LayerMask.NameToLayer("Water"))
            {
                canbuild = true;
            }
            else
            if (other.gameObject.layer != LayerMask.NameToLayer("Player"))
            {
                canbuild = false;
            }

        }
    }

    /// <summary>
    /// A boat leaving water may no longer build.
    /// </summary>
    private void OnTriggerExit(Collider other)
    {
        if (IsBoat(objtype))
        {
            Debug.Log("- " + other.name);
            if (other.gameObject.layer == LayerMask.NameToLayer("Water"))
            {
                canbuild = false;
            }
        }
        // Leaving a slot parks obj at the origin and shows the preview again. Normal mode is
        // allowed to build afterwards, except for a boat that has just left the water.
        if (buildMode != buildMode.None)
        {
            if (other.gameObject.GetComponent<CreatorMeshPlace>())
            {
                obj.transform.position = Vector3.zero;
                canbuild = false;
                FloorBuild = false;
                GetComponent<MeshRenderer>().enabled = true;
            }
            // Cleared on every exit in a non-None mode, not only when leaving a slot.
            isSlotBuild = false;
            if (buildMode == buildMode.Normal && !(IsBoat(objtype) && other.gameObject.layer == LayerMask.NameToLayer("Water")))
            {
                canbuild = true;
            }
        }

    }
    /// <summary>
    /// Places obj when canbuild holds and no tree stands at the same spot, then consumes the item,
    /// records the build and closes the session.
    /// </summary>
    public void CreateObj()
    {
        if (!canbuild)
        {

            return;
        }
        // Refuses placement when another layer-8 "Tree" stands within 0.1 units. obj itself is
        // skipped.
        GameObject[] Forest = GameObject.FindGameObjectsWithTag("Tree");
        for (int i = 0; i < Forest.Length; i++)
        {
            if (Forest[i].layer == 8)
            {
                if (Forest[i] == obj)
                {
                    continue;
                }
                if (Vector3.Distance(transform.position - offsetPosition, Forest[i].transform.position) < .1f)
                {
                    return;
                }
            }
        }

        soundBuild.Play();
        // An object with a TreeController gets its loot replaced by exactly one of the placed
        // item.
        TreeController tempTree = obj.GetComponentInChildren<TreeController>();
        if (tempTree != null)
        {
            tempTree.loot = new List<Loot>();
            Loot newLoot = new Loot
            {
                itemObj = ItemsSetup.Instance.GetStats(objtype),
                maxCount = 1,
                minCount = 1
            };
            tempTree.loot.Add(newLoot);
        }
        buildNow = false;
        if (obj.GetComponentInChildren<SetOff>())
        {
            obj.GetComponentInChildren<SetOff>().setObject.SetActive(true);


        }
        // Slot placements keep the pose the slot gave obj earlier; otherwise obj takes the
        // preview's pose.
        if (buildMode == buildMode.OnlyFloorCraft || FloorBuild)
        {
        }
        else
        {
            obj.transform.rotation = transform.rotation;
            obj.transform.position = transform.position;
            obj.transform.localScale = transform.localScale;
            if (IsBoat(objtype))
            {
                // A boat undoes the offset rotation and sits at height 0.
                obj.transform.Rotate(-offsetRotation);
                obj.transform.position = new Vector3(transform.position.x, 0, transform.position.z);
            }
            // Overrides the scale copied from the preview just above.
            obj.transform.localScale = offsetScale;

        }

        // placeMesh is set only by a slot found in this session; CloseCreator clears it.
        if (placeMesh != null)
        {
            obj.transform.SetParent(placeMesh.transform);
            placeMesh.isEmpty = false;
        }

        isSlotBuild = false;

        // Consumption and saving both use objtype, so they must run before CloseCreator empties
        // it.
        GameController.Instance.ConsumeItem(objtype);

        BuildSaverFile.Instance.AddBuild(objtype, obj.transform);

        CloseCreator();
    }
    /// <summary>
    /// Destroys obj whatever its state and ends the session without consuming anything.
    /// </summary>
    public void CancelCreate()
    {
        Destroy(obj);
        CloseCreator();
    }

    /// <summary>
    /// Ends a session: hides the preview by zero scale, clears mode, flags, offsets, objtype, mesh
    /// and slot, refreshes the slots and removes the trigger box added by UpdateObj2.
    /// </summary>
    void CloseCreator()
    {
        transform.localScale = Vector3.zero;
        buildMode = buildMode.None;
        buildNow = false;
        btnCreator.SetActive(false);
        btnCreatorCancel.SetActive(false);
        horizontalSlider.SetActive(false);
        verticalSlider.SetActive(false);
        offsetPosition = Vector3.zero;
        offsetRotation = Vector3.zero;
        offsetScale = Vector3.zero;
        objtype = string.Empty;
        meshFilter.mesh = null;
        buildTag = "-1";
        placeMesh = null;
        // With buildTag "-1", the tag pass disables every slot whose non-empty possibleTag lacks
        // that value.
        FindAllFloor();
        canbuild = false;
        Destroy(gameObject.GetComponent<BoxCollider>());
    }

    /// <summary>
    /// In normal placement obj stays in the scene; in floor-only mode or while latched to a slot,
    /// obj is destroyed if the build button is showing. Either way the session closes.
    /// </summary>
    public void DeleteNonBuildOnject()
    {
        if (buildMode != buildMode.OnlyFloorCraft && FloorBuild == false)
        {
            objtype = string.Empty;
        }
        else
        {
            if (btnCreator.activeInHierarchy)
            {
                Destroy(obj);
            }
            objtype = string.Empty;
        }
        CloseCreator();
    }
}
