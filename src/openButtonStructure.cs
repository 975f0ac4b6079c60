using UnityEngine;

using System.Collections.Generic;

// The other part of openButton: the structure that the scene sets on the component, the lists and
// objects that the supercell jobs fill, the drawing of one atom and of the cell outline, and the
// element tables.
public partial class openButton : MonoBehaviour {

    // The unit cell's edge vectors, and the supercell's, which superCell2 writes.
    public double[] latticeVectorA;
    public double[] latticeVectorB;
    public double[] latticeVectorC;
    public double[] superLatticeVectorA = new double[3];
    public double[] superLatticeVectorB = new double[3];
    public double[] superLatticeVectorC = new double[3];

    // The base atoms: their count, Cartesian positions, positions in Ångström, fractional
    // (crystal) coordinates, element symbols and indices into the element tables below.
    public int nat;
    public double[] xPos;
    public double[] yPos;
    public double[] zPos;
    public double[] xPosFinalAng;
    public double[] yPosFinalAng;
    public double[] zPosFinalAng;
    public double[] xPosFinalCryst;
    public double[] yPosFinalCryst;
    public double[] zPosFinalCryst;
    public string[] atomName;
    public int[] atomNameIndex;

    // Every atom of the supercell, entry l of each list describing the same atom.
    public List<double> pseudoAtomXPos = new List<double>();
    public List<double> pseudoAtomYPos = new List<double>();
    public List<double> pseudoAtomZPos = new List<double>();
    public List<string> pseudoAtomName = new List<string>();
    public List<int> pseudoAtomIndex = new List<int>();
    public List<int> pseudoAtomId = new List<int>();

    // The pivot that every drawn object hangs under, the last sphere made, and the camera.
    public GameObject emptyParentRotationPivot;
    public GameObject s;
    public Camera m_cam;

    /// <summary>
    /// Draws one copy of base atom q at position, as superCell2 draws the base atoms: a sphere with
    /// the colour and radius of its element and a hidden text label, both named by id and put under
    /// the pivot.
    /// </summary>
    public void drawAtom(UnityEngine.Vector3 position, int id, int q)
    {
        s = GameObject.CreatePrimitive(PrimitiveType.Sphere);
        s.name = id.ToString();

        Material aMaterial = new Material(Shader.Find("Standard"));
        Color32 currentColor = new Color32((byte)CPKcolorRGB[atomNameIndex[q], 0], (byte)CPKcolorRGB[atomNameIndex[q], 1], (byte)CPKcolorRGB[atomNameIndex[q], 2], 255);
        aMaterial.SetFloat("_Metallic", .41f);
        aMaterial.SetFloat("_Glossiness", .56f);
        aMaterial.color = currentColor;
        s.GetComponent<Renderer>().material = aMaterial;

        float defUnitLen = s.GetComponent<Renderer>().bounds.size.y;
        float radius = float.Parse(atomicRadius[atomNameIndex[q]]);
        UnityEngine.Vector3 incUnit = s.transform.localScale;
        s.transform.localScale = new UnityEngine.Vector3(incUnit.x * radius / defUnitLen, incUnit.y * radius / defUnitLen, incUnit.z * radius / defUnitLen);

        s.transform.position = position;
        s.transform.parent = emptyParentRotationPivot.transform;

        var textLabel = new GameObject();
        textLabel.name = id.ToString() + "textLabel";
        var textMesh = textLabel.AddComponent<TextMesh>();
        textMesh.text = id.ToString();
        textMesh.characterSize = 0.1f;
        textMesh.fontSize = 50;
        textMesh.color = Color.black;
        textLabel.transform.position = position;
        textLabel.transform.LookAt(m_cam.transform);
        textLabel.transform.localScale = new UnityEngine.Vector3(0F, 0F, 0F);
        textMesh.transform.Rotate(0.0f, 180.0f, 0.0f);
        textLabel.transform.parent = emptyParentRotationPivot.transform;
    }

    /// <summary>
    /// Draws the outline of the cell spanned by A, B and C from the origin: its 12 edges, each a
    /// line between two corners, under parent.
    /// </summary>
    public void drawUnitCell(UnityEngine.Vector3 A, UnityEngine.Vector3 B, UnityEngine.Vector3 C, GameObject parent)
    {
        UnityEngine.Vector3 origin = new UnityEngine.Vector3(0, 0, 0);
        UnityEngine.Vector3[] edges = { A, B, C };
        // Each edge direction is drawn from the four corners that the other two directions span.
        for (int e = 0; e < 3; e++)
        {
            UnityEngine.Vector3 other1 = edges[(e + 1) % 3];
            UnityEngine.Vector3 other2 = edges[(e + 2) % 3];
            UnityEngine.Vector3[] starts = { origin, other1, other2, other1 + other2 };
            foreach (UnityEngine.Vector3 start in starts)
            {
                var edge = new GameObject();
                edge.name = "unitCellEdge";
                var line = edge.AddComponent<LineRenderer>();
                line.SetPosition(0, start);
                line.SetPosition(1, start + edges[e]);
                edge.transform.parent = parent.transform;
            }
        }
    }

    // Element tables, one entry per element in atomic-number order, from H (index 0) to Cm.
    public string[] elementSymbols = {
        "H", "He", "Li", "Be", "B", "C", "N", "O", "F", "Ne",
        "Na", "Mg", "Al", "Si", "P", "S", "Cl", "Ar", "K", "Ca",
        "Sc", "Ti", "V", "Cr", "Mn", "Fe", "Co", "Ni", "Cu", "Zn",
        "Ga", "Ge", "As", "Se", "Br", "Kr", "Rb", "Sr", "Y", "Zr",
        "Nb", "Mo", "Tc", "Ru", "Rh", "Pd", "Ag", "Cd", "In", "Sn",
        "Sb", "Te", "I", "Xe", "Cs", "Ba", "La", "Ce", "Pr", "Nd",
        "Pm", "Sm", "Eu", "Gd", "Tb", "Dy", "Ho", "Er", "Tm", "Yb",
        "Lu", "Hf", "Ta", "W", "Re", "Os", "Ir", "Pt", "Au", "Hg",
        "Tl", "Pb", "Bi", "Po", "At", "Rn", "Fr", "Ra", "Ac", "Th",
        "Pa", "U", "Np", "Pu", "Am", "Cm"
    };

    // CPK colours as Jmol uses them: R, G and B from 0 to 255.
    public int[,] CPKcolorRGB = {
        { 0xFF, 0xFF, 0xFF }, { 0xD9, 0xFF, 0xFF }, { 0xCC, 0x80, 0xFF }, { 0xC2, 0xFF, 0x00 }, { 0xFF, 0xB5, 0xB5 },
        { 0x90, 0x90, 0x90 }, { 0x30, 0x50, 0xF8 }, { 0xFF, 0x0D, 0x0D }, { 0x90, 0xE0, 0x50 }, { 0xB3, 0xE3, 0xF5 },
        { 0xAB, 0x5C, 0xF2 }, { 0x8A, 0xFF, 0x00 }, { 0xBF, 0xA6, 0xA6 }, { 0xF0, 0xC8, 0xA0 }, { 0xFF, 0x80, 0x00 },
        { 0xFF, 0xFF, 0x30 }, { 0x1F, 0xF0, 0x1F }, { 0x80, 0xD1, 0xE3 }, { 0x8F, 0x40, 0xD4 }, { 0x3D, 0xFF, 0x00 },
        { 0xE6, 0xE6, 0xE6 }, { 0xBF, 0xC2, 0xC7 }, { 0xA6, 0xA6, 0xAB }, { 0x8A, 0x99, 0xC7 }, { 0x9C, 0x7A, 0xC7 },
        { 0xE0, 0x66, 0x33 }, { 0xF0, 0x90, 0xA0 }, { 0x50, 0xD0, 0x50 }, { 0xC8, 0x80, 0x33 }, { 0x7D, 0x80, 0xB0 },
        { 0xC2, 0x8F, 0x8F }, { 0x66, 0x8F, 0x8F }, { 0xBD, 0x80, 0xE3 }, { 0xFF, 0xA1, 0x00 }, { 0xA6, 0x29, 0x29 },
        { 0x5C, 0xB8, 0xD1 }, { 0x70, 0x2E, 0xB0 }, { 0x00, 0xFF, 0x00 }, { 0x94, 0xFF, 0xFF }, { 0x94, 0xE0, 0xE0 },
        { 0x73, 0xC2, 0xC9 }, { 0x54, 0xB5, 0xB5 }, { 0x3B, 0x9E, 0x9E }, { 0x24, 0x8F, 0x8F }, { 0x0A, 0x7D, 0x8C },
        { 0x00, 0x69, 0x85 }, { 0xC0, 0xC0, 0xC0 }, { 0xFF, 0xD9, 0x8F }, { 0xA6, 0x75, 0x73 }, { 0x66, 0x80, 0x80 },
        { 0x9E, 0x63, 0xB5 }, { 0xD4, 0x7A, 0x00 }, { 0x94, 0x00, 0x94 }, { 0x42, 0x9E, 0xB0 }, { 0x57, 0x17, 0x8F },
        { 0x00, 0xC9, 0x00 }, { 0x70, 0xD4, 0xFF }, { 0xFF, 0xFF, 0xC7 }, { 0xD9, 0xFF, 0xC7 }, { 0xC7, 0xFF, 0xC7 },
        { 0xA3, 0xFF, 0xC7 }, { 0x8F, 0xFF, 0xC7 }, { 0x61, 0xFF, 0xC7 }, { 0x45, 0xFF, 0xC7 }, { 0x30, 0xFF, 0xC7 },
        { 0x1F, 0xFF, 0xC7 }, { 0x00, 0xFF, 0x9C }, { 0x00, 0xE6, 0x75 }, { 0x00, 0xD4, 0x52 }, { 0x00, 0xBF, 0x38 },
        { 0x00, 0xAB, 0x24 }, { 0x4D, 0xC2, 0xFF }, { 0x4D, 0xA6, 0xFF }, { 0x21, 0x94, 0xD6 }, { 0x26, 0x7D, 0xAB },
        { 0x26, 0x66, 0x96 }, { 0x17, 0x54, 0x87 }, { 0xD0, 0xD0, 0xE0 }, { 0xFF, 0xD1, 0x23 }, { 0xB8, 0xB8, 0xD0 },
        { 0xA6, 0x54, 0x4D }, { 0x57, 0x59, 0x61 }, { 0x9E, 0x4F, 0xB5 }, { 0xAB, 0x5C, 0x00 }, { 0x75, 0x4F, 0x45 },
        { 0x42, 0x82, 0x96 }, { 0x42, 0x00, 0x66 }, { 0x00, 0x7D, 0x00 }, { 0x70, 0xAB, 0xFA }, { 0x00, 0xBA, 0xFF },
        { 0x00, 0xA1, 0xFF }, { 0x00, 0x8F, 0xFF }, { 0x00, 0x80, 0xFF }, { 0x00, 0x6B, 0xFF }, { 0x54, 0x5C, 0xF2 },
        { 0x78, 0x5C, 0xE3 }
    };

    // Covalent radii in Å (Cordero et al., 2008; C as sp3, Mn, Fe and Co low-spin), parsed with
    // float.Parse.
    public string[] atomicRadius = {
        "0.31", "0.28", "1.28", "0.96", "0.84", "0.76", "0.71", "0.66", "0.57", "0.58",
        "1.66", "1.41", "1.21", "1.11", "1.07", "1.05", "1.02", "1.06", "2.03", "1.76",
        "1.70", "1.60", "1.53", "1.39", "1.39", "1.32", "1.26", "1.24", "1.32", "1.22",
        "1.22", "1.20", "1.19", "1.20", "1.20", "1.16", "2.20", "1.95", "1.90", "1.75",
        "1.64", "1.54", "1.47", "1.46", "1.42", "1.39", "1.45", "1.44", "1.42", "1.39",
        "1.39", "1.38", "1.39", "1.40", "2.44", "2.15", "2.07", "2.04", "2.03", "2.01",
        "1.99", "1.98", "1.98", "1.96", "1.94", "1.92", "1.92", "1.89", "1.90", "1.87",
        "1.87", "1.75", "1.70", "1.62", "1.51", "1.44", "1.41", "1.36", "1.36", "1.32",
        "1.45", "1.46", "1.48", "1.40", "1.50", "1.50", "2.60", "2.21", "2.15", "2.06",
        "2.00", "1.96", "1.90", "1.87", "1.80", "1.69"
    };
}
