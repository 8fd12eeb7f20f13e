/*
 * Builds a workshop scene and drives it from the console. BuildWorkshop makes a tagged master
 * holding a ForceController and a child named Main, three Snap pieces with physics parts, three
 * hidden sockets and a SaveLoader. Main loads that builder as the Workshop scene. It then reads
 * one command per line: move, attach, save, or a key name held for that frame. Every line, blank
 * ones included, runs one frame and reprints the pieces.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public static class Program
{
    public static void BuildWorkshop()
    {
        var master = new GameObject("Master") { tag = "Master" };
        master.AddComponent<Rigidbody>();
        master.AddComponent<ForceController>();
        new GameObject("Main") { tag = "Main" }.transform.parent = master.transform;
        for (int i = 1; i <= 3; i++)
        {
            var piece = new GameObject("Piece" + i);
            // Pieces start at x = 3, 6 and 9.
            piece.transform.position = new Vector3(3 * i, 0, 0);
            piece.AddComponent<Snap>();
            piece.AddComponent<Rigidbody>();
            piece.AddComponent<Collider>();
            new GameObject("Socket" + i) { tag = "Socket" }.AddComponent<MeshRenderer>().enabled = false;
        }
        new GameObject("SaveLoader").AddComponent<SaveLoader>();
    }
    static List<GameObject> Attached => GameObject.FindGameObjectWithTag("Master").GetComponent<ForceController>().objectsToChild;
    static Snap[] Pieces => UnityEngine.Object.FindObjectsOfType<Snap>();
    /// <summary>
    /// First throws when no piece has that name.
    /// </summary>
    static GameObject Piece(string name) => Pieces.First(piece => piece.name == name).gameObject;
    static void Main()
    {
        SceneManager.scenes["Workshop"] = BuildWorkshop;
        SceneManager.LoadScene("Workshop");
        Print();
        for (string line; (line = Console.ReadLine()) != null; Print())
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            KeyCode[] keys = [];
            if (words.Length == 0) { }
            else if (words[0] == "move")
            {
                var transform = Piece(words[1]).transform;
                // The numbers come after the piece name: "move Piece1 1 2 3" sets position (1, 2,
                // 3), and fewer than three numbers throws.
                float[] numbers = words.Skip(2).Select(float.Parse).ToArray();
                transform.position = new Vector3(numbers[0], numbers[1], numbers[2]);
                // Only exactly seven numbers also set the rotation; any other count keeps it.
                if (numbers.Length == 7) transform.rotation = new Quaternion(numbers[3], numbers[4], numbers[5], numbers[6]);
            }
            else if (words[0] == "attach") Attached.Add(Piece(words[1]));
            else if (words[0] == "save") SaveLoader.instance.SaveScene();
            else keys = [Enum.Parse<KeyCode>(words[0])];
            Application.RunFrame(keys);
        }
    }
    static void Print()
    {
        foreach (var piece in Pieces)
            Console.WriteLine($"{piece.name} at {piece.transform.position} {piece.transform.rotation}, Rigidbody: {piece.gameObject.GetComponent<Rigidbody>() != null}");
        Console.WriteLine("Attached: " + string.Join(", ", Attached.Select(piece => piece?.name)));
    }
}
