/*
 * Drives openButton's jobs on the CsCl structure that Scene.Build(4) sets, with lattice constant
 * 4, Cs at the origin and Cl at (2,2,2). Each test then checks the pseudoAtom lists, the objects
 * under emptyParentRotationPivot and the camera. Children and Edges read only the pivot's direct
 * children, so every count below is of objects hung straight under the pivot.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class openButtonTests
{
    private static List<Transform> Children(GameObject pivot) =>
        Enumerable.Range(0, pivot.transform.childCount).Select(pivot.transform.GetChild).ToList();

    /// <summary>
    /// Only outline edges carry a LineRenderer; spheres carry a Renderer and labels a TextMesh, so
    /// this counts edges alone.
    /// </summary>
    private static int Edges(GameObject pivot) =>
        Children(pivot).Count(child => child.gameObject.GetComponent<LineRenderer>() != null);

    [Fact]
    public void SuperCell2BuildsTheCsClSupercellWithItsOutlineAndCamera()
    {
        openButton button = Scene.Build(4);

        button.superCell2(2, 2, 2);

        // 2 base atoms times 2×2×2 cells gives 16 ids, each expected once.
        Assert.Equal(Enumerable.Range(0, 16), button.pseudoAtomId.OrderBy(id => id));
        var atoms = Enumerable.Range(0, 16).Select(l => (button.pseudoAtomName[l], button.pseudoAtomXPos[l], button.pseudoAtomYPos[l], button.pseudoAtomZPos[l]));
        // Each cell offset (x,y,z) in {0,1} shifts both atoms by 4 per axis; e.g. x=1, y=0, z=1
        // puts Cl at (6,2,6).
        var expected = from x in new[] { 0, 1 } from y in new[] { 0, 1 } from z in new[] { 0, 1 }
                       from atom in new[] { ("Cs", 0.0), ("Cl", 2.0) }
                       select (atom.Item1, atom.Item2 + 4 * x, atom.Item2 + 4 * y, atom.Item2 + 4 * z);
        // Both sides are sorted, so the order the job fills the lists in does not matter.
        Assert.Equal(expected.OrderBy(a => a), atoms.OrderBy(a => a));

        GameObject pivot = button.emptyParentRotationPivot;
        Assert.Equal(12, Edges(pivot));
        var edges = Children(pivot).Select(child => child.gameObject.GetComponent<LineRenderer>()).Where(line => line != null)
            .Select(line => (line.GetPosition(0), line.GetPosition(1))).ToList();
        Assert.Equal(12, edges.Distinct().Count());
        // Length 8 is 2 cells of 4, so the outline is the supercell's, not the unit cell's.
        Assert.All(edges, edge => Assert.Equal(8f, (edge.Item2 - edge.Item1).magnitude));
        Assert.All(edges.SelectMany(edge => new[] { edge.Item1, edge.Item2 }), corner =>
            Assert.All(new[] { corner.x, corner.y, corner.z }, c => Assert.True(c == 0f || c == 8f)));

        // Each of the 16 atoms has its sphere, named by its id, and its label under the pivot.
        Transform sphere = pivot.transform.Find("9");
        // Sphere "9" stands at Cl's (2,2,2) shifted one cell along x.
        Assert.Equal(new UnityEngine.Vector3(6, 2, 2), sphere.position);
        // 0x1F is the red of element index 16, Cl, in CPKcolorRGB.
        Assert.Equal(0x1F / 255f, sphere.gameObject.GetComponent<Renderer>().material.color.r);
        // The stub's sphere bounds equal its scale of 1, so the scale is Cl's radius 1.02 divided
        // by 1.
        Assert.Equal(1.02f, sphere.localScale.x, 5);
        Assert.Equal(16, Children(pivot).Count(child => child.gameObject.GetComponent<Renderer>() != null));
        Assert.Equal(16, Children(pivot).Count(child => child.gameObject.GetComponent<TextMesh>() != null));

        Assert.Equal(new UnityEngine.Vector3(4, 4, -16), button.m_cam.transform.position);
    }

    [Fact]
    public void SuperCellAppendsTranslatedCopiesAfterSuperCell2()
    {
        openButton button = Scene.Build(4);
        button.superCell2(1, 1, 1);

        button.superCell(1, 1, 1);

        Assert.Equal(new[] { "Cs", "Cl" }.Concat(Enumerable.Repeat("Cs", 7)), button.pseudoAtomName);
        Assert.Equal(new[] { 4.0, 0, 0, 4, 0, 4, 4 }, button.pseudoAtomXPos.Skip(2));
        Assert.Equal(2, button.pseudoAtomId.Count);
        // 12 edges, a sphere and a label for each of the 2 atoms, and 2 objects for each of the 7
        // appended copies; the ids are not extended.
        Assert.Equal(12 + 2 * 2 + 7 * 2, button.emptyParentRotationPivot.transform.childCount);
    }

    [Fact]
    public void SuperCell2RebuildsUnderANewPivotAndDrawsOnlyTheOutlineWithoutAtoms()
    {
        openButton button = Scene.Build(4);
        button.superCell2(2, 2, 2);
        GameObject first = button.emptyParentRotationPivot;

        button.superCell2(1, 1, 1);

        Assert.NotSame(first, button.emptyParentRotationPivot);
        // Only the second run's 12 edges and 2 spheres with labels hang under the new pivot, and
        // the lists restart.
        Assert.Equal(12 + 2 * 2, button.emptyParentRotationPivot.transform.childCount);
        Assert.Equal(2, button.pseudoAtomName.Count);

        // With no atoms the job still draws the 12 edges.
        button.nat = 0;
        button.superCell2(1, 1, 1);

        Assert.Equal(12, button.emptyParentRotationPivot.transform.childCount);
        Assert.Equal(12, Edges(button.emptyParentRotationPivot));
        Assert.Empty(button.pseudoAtomName);
    }

    [Fact]
    public void SuperCell2LeavesTheElementIndexOfAnUnknownSymbol()
    {
        openButton button = Scene.Build(4);
        button.atomName[1] = "Xx";
        button.atomNameIndex = new[] { 0, 16 };

        button.superCell2(1, 1, 1);

        // 54 is Cs's index in elementSymbols; "Xx" is found nowhere, so its 16 is left as set.
        Assert.Equal(new[] { 54, 16 }, button.atomNameIndex);
        Assert.Equal(new[] { 54, 16 }, button.pseudoAtomIndex);
    }

    [Fact]
    public void ReturnIndexKeepsTheBaseIdOnlyForAMatchingPattern()
    {
        openButton button = Scene.Build(4);

        // The copy at (2,2,2) of a base atom at the origin gives back 3, while the centre pattern
        // gives 9.
        Assert.Equal(3, button.returnIndex(new UnityEngine.Vector3(2, 2, 2), new UnityEngine.Vector3(0, 0, 0), 2, 2, 2, 3, 9));
        Assert.Equal(9, button.returnIndex(new UnityEngine.Vector3(1.5f, 1.5f, 1.5f), new UnityEngine.Vector3(0.5f, 0.5f, 0.5f), 2, 2, 2, 3, 9));
        // The copy lies on the far face of each axis where the base atom sits at zero.
        Assert.Equal(3, button.returnIndex(new UnityEngine.Vector3(2, 1.5f, 2), new UnityEngine.Vector3(0, 0.5f, 0), 2, 2, 2, 3, 9));
        Assert.Equal(3, button.returnIndex(new UnityEngine.Vector3(1.5f, 2, 2), new UnityEngine.Vector3(0.5f, 0, 0), 2, 2, 2, 3, 9));
        Assert.Equal(3, button.returnIndex(new UnityEngine.Vector3(1.5f, 1.5f, 2), new UnityEngine.Vector3(0.5f, 0.5f, 0), 2, 2, 2, 3, 9));
    }

    [Fact]
    public void MaxReturnsTheLargestInEachPosition()
    {
        openButton button = Scene.Build(4);

        Assert.Equal(7, button.max(7, 2, 3));
        Assert.Equal(7, button.max(2, 7, 3));
        Assert.Equal(7, button.max(2, 3, 7));
    }
}
