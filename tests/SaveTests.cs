/*
 * Xunit tests of saving and reloading the Workshop scene. The constructor gives each test a fresh
 * temporary data folder and a freshly loaded scene. The first test moves and attaches Piece2,
 * saves, then rebuilds the scene without Piece1 and checks what comes back. The second presses F12
 * before and after a save.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
// One class, so the tests run one at a time over the stand-in's one scene.
public class SaveTests
{
    public SaveTests()
    {
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        SceneManager.scenes["Workshop"] = Program.BuildWorkshop;
        SceneManager.LoadScene("Workshop");
    }
    /// <summary>
    /// A null tag matches untagged objects such as the pieces; First throws when none has the name.
    /// </summary>
    static GameObject Find(string tag, string name = null) => GameObject.FindGameObjectsWithTag(tag).First(obj => name == null || obj.name == name);
    [Fact]
    public void SavedPiecesComeBackWhenTheSceneStarts()
    {
        var pose = (new Vector3(1, 2, 3), new Quaternion(0, 0.7071f, 0, 0.7071f));
        var piece = Find(null, "Piece2");
        (piece.transform.position, piece.transform.rotation) = pose;
        Find("Master").GetComponent<ForceController>().objectsToChild.Add(piece);
        SaveLoader.instance.SaveScene();
        // After two saves the asserts still expect three objects and one attached position.
        SaveLoader.instance.SaveScene();
        var save = SaveManager.Load();
        Assert.Equal(3, save.SnappableObjs.Count);
        Assert.Equal([pose.Item1], save.ObjectsToChildPositions);
        // Piece1 gone: the search order and count change.
        SceneManager.scenes["Workshop"] = () => { Program.BuildWorkshop(); UnityEngine.Object.Destroy(Find(null, "Piece1")); };
        // Destroy acts at once in the stub, so Piece1 is gone before LoadScene calls Start.
        SceneManager.LoadScene("Workshop");
        piece = Find(null, "Piece2");
        Assert.Equal(pose, (piece.transform.position, piece.transform.rotation));
        Assert.Null(piece.GetComponent<Rigidbody>());
        Assert.All(GameObject.FindGameObjectsWithTag("Socket"), socket => Assert.True(socket.GetComponent<MeshRenderer>().enabled));
        var master = Find("Master");
        Assert.True(master.GetComponent<Rigidbody>().isKinematic);
        Assert.Same(master.transform, Find("Main").transform.parent);
        Assert.Equal([piece], master.GetComponent<ForceController>().objectsToChild);
    }
    [Fact]
    public void F12DeletesTheSaveAndRestartsTheScene()
    {
        Application.RunFrame(KeyCode.F12); // before the first save, with no SaveData folder yet
        var loader = SaveLoader.instance;
        Find(null, "Piece1").transform.position = new Vector3(5, 5, 5);
        SaveLoader.instance.SaveScene();
        Application.RunFrame(KeyCode.F12);
        Assert.Empty(SaveManager.Load().SnappableObjs);
        Assert.Equal(new Vector3(3, 0, 0), Find(null, "Piece1").transform.position);
        // Expects a new SaveLoader instance; the stub's != counts a destroyed object as null, so
        // the new one must also be live.
        Assert.NotSame(loader, SaveLoader.instance);
        Assert.True(SaveLoader.instance != null);
    }
}
