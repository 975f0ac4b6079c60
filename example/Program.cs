// Plays the Unity scene's part: builds the objects that the scene would hold, sets one structure
// on openButton's public fields, and calls the job that the first argument names with the next
// three as x1 x2 x3, as a button's On Click calls a method by name. Then it prints what the job made.
// Usage: dotnet run --project example -- superCell2 2 2 2
using System;
using System.Globalization;
using UnityEngine;

openButton button = Scene.Build(4.12);
typeof(openButton).GetMethod(args[0]).Invoke(button, new object[] { int.Parse(args[1]), int.Parse(args[2]), int.Parse(args[3]) });

Console.WriteLine($"{button.pseudoAtomName.Count} entries:");
for (int l = 0; l < button.pseudoAtomName.Count; l++)
{
    Console.WriteLine($"  {button.pseudoAtomName[l]} {Scene.Format(button.pseudoAtomXPos[l])} {Scene.Format(button.pseudoAtomYPos[l])} {Scene.Format(button.pseudoAtomZPos[l])}");
}
Transform pivot = button.emptyParentRotationPivot.transform;
Console.WriteLine($"{pivot.childCount} objects under the pivot:");
for (int i = 0; i < pivot.childCount; i++)
{
    Transform child = pivot.GetChild(i);
    LineRenderer line = child.gameObject.GetComponent<LineRenderer>();
    string where = line == null ? Scene.Format(child.position) : Scene.Format(line.GetPosition(0)) + " to " + Scene.Format(line.GetPosition(1));
    Console.WriteLine($"  {child.gameObject.name} {where}");
}
Console.WriteLine($"camera at {Scene.Format(button.m_cam.transform.position)}");

public static class Scene
{
    /// <summary>
    /// Builds what the Unity scene holds: a root with openButton and its child "Main Camera", the
    /// pivot and camera that the inspector assigns, and CsCl (cubic, lattice constant a; Cs at
    /// (0,0,0), Cl at (½,½,½)) on the component's fields.
    /// </summary>
    public static openButton Build(double a)
    {
        var root = new GameObject();
        openButton button = root.AddComponent<openButton>();
        var camera = new GameObject();
        camera.name = "Main Camera";
        button.m_cam = camera.AddComponent<Camera>();
        camera.transform.parent = root.transform;
        button.emptyParentRotationPivot = new GameObject();

        button.latticeVectorA = new double[] { a, 0, 0 };
        button.latticeVectorB = new double[] { 0, a, 0 };
        button.latticeVectorC = new double[] { 0, 0, a };
        button.nat = 2;
        button.atomName = new[] { "Cs", "Cl" };
        button.atomNameIndex = Array.ConvertAll(button.atomName, name => Array.IndexOf(button.elementSymbols, name));
        button.xPosFinalCryst = new double[] { 0, 0.5 };
        button.yPosFinalCryst = new double[] { 0, 0.5 };
        button.zPosFinalCryst = new double[] { 0, 0.5 };
        button.xPos = button.xPosFinalAng = new double[] { 0, a / 2 };
        button.yPos = button.yPosFinalAng = new double[] { 0, a / 2 };
        button.zPos = button.zPosFinalAng = new double[] { 0, a / 2 };
        return button;
    }

    public static string Format(double value) => value.ToString("0.##", CultureInfo.InvariantCulture);

    public static string Format(UnityEngine.Vector3 v) => $"({Format(v.x)}, {Format(v.y)}, {Format(v.z)})";
}
