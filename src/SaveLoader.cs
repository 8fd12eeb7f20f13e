/*
 * Saves and restores where the scene's snappable pieces sit, through SaveManager. SaveScene
 * records each Snap object's name, position and rotation, plus the positions of the Master's
 * ForceController objectsToChild. When a save file exists, Start calls LoadIntoScene to put the
 * pieces back and then rebuilds objectsToChild by finding the objects at the stored positions. F12
 * deletes the save and reloads the scene.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using System.IO;
public class SaveLoader : MonoBehaviour
{
    /// <summary>
    /// Set by the first instance to wake; any later one only logs a warning and leaves it
    /// unchanged.
    /// </summary>
    public static SaveLoader instance;
    private void Awake()
    {
        if (instance != null)
        {
            Debug.LogWarning("Already instance of SaveLoader");
            return;
        }
        instance = this;
    }
    private void Start()
    {
        if (File.Exists(Application.persistentDataPath + SaveManager.directory + SaveManager.fileName)){
            LoadIntoScene();
            // Both lists are refilled from saved positions rather than taken from the load; an
            // entry is null when no object sits exactly at its position.
            Save.ObjectsToChild = new List<GameObject>();
            GameObject.FindGameObjectWithTag("Master").GetComponent<ForceController>().objectsToChild = new List<GameObject>();
            for (int i = 0; i < Save.ObjectsToChildPositions.Count; i++)
            {
                GameObject.FindGameObjectWithTag("Master").GetComponent<ForceController>().objectsToChild.Add(ReturnObjectAtPoint(Save.ObjectsToChildPositions[i],15f));
                Save.ObjectsToChild.Add(ReturnObjectAtPoint(Save.ObjectsToChildPositions[i], 15f));
            }
        }
    }
    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.F12))
        {
            SaveManager.DeleteSave();
            // The reload runs Start with no file present, so the saved layout is not applied.
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        }
    }
    public SaveObject Save = new SaveObject();
    public void SaveScene()
    {
        Save.SnappableObjs.Clear();
        Snap[] SnapsInScene = FindObjectsOfType<Snap>();
        foreach (Snap item in SnapsInScene)
        {

            Save.SnappableObjs.Add(item.gameObject);
        }
        // Names, positions and rotations are parallel by index, so with three pieces, index 1 of
        // each describes the second piece found.
        Save.SnappableNames = Save.SnappableObjs.ConvertAll(obj => obj.name);
        Save.Snappables= new Vector3[SnapsInScene.Length];
        Save.SnappablesRots = new Quaternion[SnapsInScene.Length];
        for (int i = 0; i < SnapsInScene.Length; i++)
        {
            Save.Snappables[i] = Save.SnappableObjs[i].transform.position;
            Save.SnappablesRots[i] = Save.SnappableObjs[i].transform.rotation;
        }
        Save.ObjectsToChild = GameObject.FindGameObjectWithTag("Master").GetComponent<ForceController>().objectsToChild;
        Save.ObjectsToChildPositions.Clear();
        for (int i = 0; i < GameObject.FindGameObjectWithTag("Master").GetComponent<ForceController>().objectsToChild.Count; i++) {

            Save.ObjectsToChildPositions.Add(GameObject.FindGameObjectWithTag("Master").GetComponent<ForceController>().objectsToChild[i].transform.position);
        }
        SaveManager.Save(Save);
    }
    public void LoadIntoScene(){
        Save=SaveManager.Load();
        foreach (GameObject socket in GameObject.FindGameObjectsWithTag("Socket"))
        {
            socket.GetComponent<MeshRenderer>().enabled = true;
        }
        // The Master is made kinematic, its children are detached, Main is re-attached under it,
        // and it is reset to the origin with the identity rotation before any piece moves.
        GameObject.FindGameObjectWithTag("Master").GetComponent<Rigidbody>().useGravity = false;
        GameObject.FindGameObjectWithTag("Master").GetComponent<Rigidbody>().isKinematic = true;
        GameObject.FindGameObjectWithTag("Master").transform.DetachChildren();
        GameObject.FindGameObjectWithTag("Main").transform.parent = GameObject.FindGameObjectWithTag("Master").transform;
        GameObject.FindGameObjectWithTag("Master").transform.position = new Vector3(0, 0, 0);
        GameObject.FindGameObjectWithTag("Master").transform.rotation = new Quaternion(0, 0, 0, 1);
        Snap[] SnapsInScene = FindObjectsOfType<Snap>();
        for (int i=0; i < SnapsInScene.Length; i++){
            Destroy(SnapsInScene[i].gameObject.GetComponent<Rigidbody>());
            // Saved entries are matched to pieces by name; a piece with none keeps its place.
            int saved = Save.SnappableNames.IndexOf(SnapsInScene[i].name);
            // IndexOf gives the first match, so pieces that share a name all take the first saved
            // entry.
            if (saved < 0) continue;
            SnapsInScene[i].transform.position = Save.Snappables[saved];
            SnapsInScene[i].transform.rotation = Save.SnappablesRots[saved];
        }
        GameObject.FindGameObjectWithTag("Master").GetComponent<ForceController>().objectsToChild.Clear();
        GameObject.FindGameObjectWithTag("Master").GetComponent<ForceController>().objectsToChild = Save.ObjectsToChild;
    }
    /// <summary>
    /// Returns the object of the first collider inside the sphere whose transform sits exactly at
    /// center, or null; the radius only bounds the search.
    /// </summary>
    GameObject ReturnObjectAtPoint(Vector3 center, float radius) {
        Collider[] hitColliders = Physics.OverlapSphere(center, radius);
        foreach (var hitCollider in hitColliders)
        {
            if(hitCollider.gameObject.transform.position== center)
            {
                print(hitCollider.name + hitCollider.transform.position);
                return hitCollider.gameObject;
            }
        }
        return null;
    }

}
