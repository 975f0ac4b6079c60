/*
 * Builds a supercell view of a crystal by repeating its base atoms across a grid of lattice
 * translations. For each translation count i, j, k up to the requested repeats and each base atom,
 * a shifted copy is tested in fractional coordinates, drawn at the matching Cartesian offset
 * through drawAtom, and appended to the parallel pseudoAtom lists that serve as the supercell's
 * atom table. superCell appends straight onto whatever those lists hold. superCell2 first rebuilds
 * the scene: a fresh pivot object, an enlarged cell outline, a recentred camera, and lists
 * reseeded with the base atoms drawn as colored spheres; after that, copies must pass a
 * position-based duplicate check and an upper-face check, and returnIndex decides whether a copy
 * reuses its source atom's number or takes the next new one. Lattice vectors, nat, the coordinate
 * arrays and the element tables must already be filled before either method runs.
 */
using UnityEngine;
using UnityEngine.UI;
 
using System;

using UnityEngine.SceneManagement;

using System.Diagnostics;
using Debug = UnityEngine.Debug;
using org.mariuszgromada.math.mxparser;
 
public partial class openButton : MonoBehaviour {

    /// <summary>
    /// Appends shifted copies of the base atoms for translation counts 1..x1, 1..x2 and 1..x3,
    /// without clearing the lists first and without any duplicate check. For each (i, j, k, q) it
    /// tries seven positive shifts, one for each nonempty mix of the three axes, and then the same
    /// seven subtracted. A shift such as (i, 0, 0) does not depend on j or k, so the same copy is
    /// produced once per (j, k) pair: with x1 = x2 = x3 = 2, each (1, 0, 0) copy is appended four
    /// times. A count of zero or less runs no iterations.
    /// </summary>
    public void superCell(int x1, int x2, int x3)
    {
        // Lattice vectors are narrowed from double to float because Vector3 holds floats. Each
        // Cartesian copy below is built from these three, one unit cell per counter step.
        UnityEngine.Vector3 A = new UnityEngine.Vector3((float)latticeVectorA[0], (float)latticeVectorA[1], (float)latticeVectorA[2]);
        UnityEngine.Vector3 B = new UnityEngine.Vector3((float)latticeVectorB[0], (float)latticeVectorB[1], (float)latticeVectorB[2]);
        UnityEngine.Vector3 C = new UnityEngine.Vector3((float)latticeVectorC[0], (float)latticeVectorC[1], (float)latticeVectorC[2]);


        int initIndex = pseudoAtomName.Count;
      
        // The counters start at 1, so the zero step (the base cell itself) is never produced here.
        for (int i = 1; i <= x1; i++)
        {
            for (int j = 1; j <= x2; j++)
            {
                for (int k = 1; k <= x3; k++)
                {
                    for (int q = 0; q < nat; q++)
                    {
                        // This is the fractional position of atom q, obtained by printing each
                        // stored value and parsing the text as a double. A value whose text the
                        // current culture cannot read as a number makes Double.Parse throw
                        // FormatException. position_q is the same atom in Cartesian space, and the
                        // two are shifted in step: adding an integer n to one fractional axis
                        // matches adding n times that lattice vector.
                        UnityEngine.Vector3 position_q_cryst = new UnityEngine.Vector3((float)System.Double.Parse(xPosFinalCryst[q].ToString()), (float)System.Double.Parse(yPosFinalCryst[q].ToString()), (float)System.Double.Parse(zPosFinalCryst[q].ToString()));
                        UnityEngine.Vector3 position_q = new UnityEngine.Vector3((float)xPos[q], (float)yPos[q], (float)zPos[q]);


                        // Example with x1 = 2 and an atom at fractional x 0.5: i = 1 gives 1.5,
                        // which passes the bound below, and the copy is drawn at position_q + A. i
                        // = 2 gives 2.5, which is above 2.2, so that copy is dropped.
                        UnityEngine.Vector3 allAxisCombo = position_q_cryst + new UnityEngine.Vector3(i, 0, 0);

                        // Each axis may reach its repeat count plus 0.2, so atoms lying on an
                        // upper face of the supercell are kept. An atom at fractional 0 shifted by
                        // 2 gives 2.0, which is within 2.2 when x1 = 2. Axes with no shift still
                        // carry the atom's own coordinate into the test.
                        if ((allAxisCombo.x <= x1 + 0.2) && (allAxisCombo.y <= x2 + 0.2) && (allAxisCombo.z <= x3 + 0.2))
                        {
                            // Here drawAtom receives q as both of its index arguments, whereas
                            // superCell2 passes a computed id first and the source atom second.
                            // The five pseudoAtom lists are appended together in a fixed order, so
                            // one position l names the same atom in all of them. Any new append
                            // must keep that alignment.
                            drawAtom(position_q + (float)(i) * A, q, q);
                            pseudoAtomXPos.Add((position_q + (float)(i) * A).x);
                            pseudoAtomYPos.Add((position_q + (float)(i) * A).y);
                            pseudoAtomZPos.Add((position_q + (float)(i) * A).z);
                            pseudoAtomName.Add(atomName[q]);
                            pseudoAtomIndex.Add(atomNameIndex[q]);

                            initIndex++;
                        }

                        // This is the B-only shift. It repeats for every (i, k) pair, and it is
                        // tested against the same upper bounds.
                        allAxisCombo = position_q_cryst + new UnityEngine.Vector3(0, j, 0);
                        if ((allAxisCombo.x <= x1 + 0.2) && (allAxisCombo.y <= x2 + 0.2) && (allAxisCombo.z <= x3 + 0.2))
                        {
                            drawAtom(position_q + (float)(j) * B, q, q);
                            pseudoAtomXPos.Add((position_q + (float)(j) * B).x);
                            pseudoAtomYPos.Add((position_q + (float)(j) * B).y);
                            pseudoAtomZPos.Add((position_q + (float)(j) * B).z);
                            pseudoAtomName.Add(atomName[q]);
                            pseudoAtomIndex.Add(atomNameIndex[q]);
                            initIndex++;
                        }

                        allAxisCombo = position_q_cryst + new UnityEngine.Vector3(0, 0, k);
                        if ((allAxisCombo.x <= x1 + 0.2) && (allAxisCombo.y <= x2 + 0.2) && (allAxisCombo.z <= x3 + 0.2))
                        {
                            drawAtom(position_q + (float)(k) * C, q, q);
                            pseudoAtomXPos.Add((position_q + (float)(k) * C).x);
                            pseudoAtomYPos.Add((position_q + (float)(k) * C).y);
                            pseudoAtomZPos.Add((position_q + (float)(k) * C).z);
                            pseudoAtomName.Add(atomName[q]);
                            pseudoAtomIndex.Add(atomNameIndex[q]);
                            initIndex++;
                        }

                        // Two-axis shifts combine two counters. (i, j, 0) is the same for every k,
                        // so it repeats x3 times.
                        allAxisCombo = position_q_cryst + new UnityEngine.Vector3(i, j, 0);
                        if ((allAxisCombo.x <= x1 + 0.2) && (allAxisCombo.y <= x2 + 0.2) && (allAxisCombo.z <= x3 + 0.2))
                        {
                            drawAtom(position_q + (float)(i) * A + (float)(j) * B, q, q);
                            pseudoAtomXPos.Add((position_q + (float)(i) * A + (float)(j) * B).x);
                            pseudoAtomYPos.Add((position_q + (float)(i) * A + (float)(j) * B).y);
                            pseudoAtomZPos.Add((position_q + (float)(i) * A + (float)(j) * B).z);
                            pseudoAtomName.Add(atomName[q]);
                            pseudoAtomIndex.Add(atomNameIndex[q]);
                            initIndex++;
                        }

                        allAxisCombo = position_q_cryst + new UnityEngine.Vector3(0, j, k);
                        if ((allAxisCombo.x <= x1 + 0.2) && (allAxisCombo.y <= x2 + 0.2) && (allAxisCombo.z <= x3 + 0.2))
                        {
                            drawAtom(position_q + (float)(j) * B + (float)(k) * C, q, q);
                            pseudoAtomXPos.Add((position_q + (float)(j) * B + (float)(k) * C).x);
                            pseudoAtomYPos.Add((position_q + (float)(j) * B + (float)(k) * C).y);
                            pseudoAtomZPos.Add((position_q + (float)(j) * B + (float)(k) * C).z);
                            pseudoAtomName.Add(atomName[q]);
                            pseudoAtomIndex.Add(atomNameIndex[q]);
                            initIndex++;
                        }

                        allAxisCombo = position_q_cryst + new UnityEngine.Vector3(i, 0, k);
                        if ((allAxisCombo.x <= x1 + 0.2) && (allAxisCombo.y <= x2 + 0.2) && (allAxisCombo.z <= x3 + 0.2))
                        {
                            drawAtom(position_q + (float)(i) * A + (float)(k) * C, q, q);
                            pseudoAtomXPos.Add((position_q + (float)(i) * A + (float)(k) * C).x);
                            pseudoAtomYPos.Add((position_q + (float)(i) * A + (float)(k) * C).y);
                            pseudoAtomZPos.Add((position_q + (float)(i) * A + (float)(k) * C).z);
                            pseudoAtomName.Add(atomName[q]);
                            pseudoAtomIndex.Add(atomNameIndex[q]);
                            initIndex++;
                        }

                        // Only this full (i, j, k) shift changes on every loop pass. With x1 = x2
                        // = x3 = 1, an atom at fractional (0, 0, 0) passes all seven positive
                        // shifts and lands at offsets A, B, C, A+B, B+C, A+C and A+B+C. One at
                        // (0.5, 0.5, 0.5) fails every shift, since 1.5 exceeds 1.2.
                        allAxisCombo = position_q_cryst + new UnityEngine.Vector3(i, j, k);
                        if ((allAxisCombo.x <= x1 + 0.2) && (allAxisCombo.y <= x2 + 0.2) && (allAxisCombo.z <= x3 + 0.2))
                        {
                            drawAtom(position_q + (float)(i) * A + (float)(j) * B + (float)(k) * C, q, q);
                            pseudoAtomXPos.Add((position_q + (float)(i) * A + (float)(j) * B + (float)(k) * C).x);
                            pseudoAtomYPos.Add((position_q + (float)(i) * A + (float)(j) * B + (float)(k) * C).y);
                            pseudoAtomZPos.Add((position_q + (float)(i) * A + (float)(j) * B + (float)(k) * C).z);
                            pseudoAtomName.Add(atomName[q]);
                            pseudoAtomIndex.Add(atomNameIndex[q]);
                            initIndex++;
                        }

                        // For subtracted shifts, the lower bound simplifies to 1 - 0.02 = 0.98 on
                        // every axis for any i, j, k. A copy is added only if each shifted
                        // fractional coordinate is at least 0.98. Example: fractional x 0.5 minus
                        // i = 1 gives -0.5, which is below 0.98, so that copy is not added. Axes
                        // left unshifted must also be at least 0.98 on their own.
                        allAxisCombo = position_q_cryst - new UnityEngine.Vector3(i, 0, 0);
                        if ((allAxisCombo.x >= i - (i - 1) - .02) && (allAxisCombo.y >= j - (j - 1) - .02) && (allAxisCombo.z >= k - (k - 1) - .02))
                        {
                            // The Cartesian copy subtracts the same multiples of the lattice
                            // vectors that were subtracted in fractional form, so both frames stay
                            // matched.
                            drawAtom(position_q - (float)(i) * A, q, q);
                            pseudoAtomXPos.Add((position_q - (float)(i) * A).x);
                            pseudoAtomYPos.Add((position_q - (float)(i) * A).y);
                            pseudoAtomZPos.Add((position_q - (float)(i) * A).z);
                            pseudoAtomName.Add(atomName[q]);
                            pseudoAtomIndex.Add(atomNameIndex[q]);
                            initIndex++;
                        }

                        allAxisCombo = position_q_cryst - new UnityEngine.Vector3(0, j, 0);
                        if ((allAxisCombo.x >= i - (i - 1) - .02) && (allAxisCombo.y >= j - (j - 1) - .02) && (allAxisCombo.z >= k - (k - 1) - .02))
                        {
                            drawAtom(position_q - (float)(j) * B, q, q);
                            pseudoAtomXPos.Add((position_q - (float)(j) * B).x);
                            pseudoAtomYPos.Add((position_q - (float)(j) * B).y);
                            pseudoAtomZPos.Add((position_q - (float)(j) * B).z);
                            pseudoAtomName.Add(atomName[q]);
                            pseudoAtomIndex.Add(atomNameIndex[q]);
                            initIndex++;
                        }

                        allAxisCombo = position_q_cryst - new UnityEngine.Vector3(0, 0, k);
                        if ((allAxisCombo.x >= i - (i - 1) - .02) && (allAxisCombo.y >= j - (j - 1) - .02) && (allAxisCombo.z >= k - (k - 1) - .02))
                        {
                            drawAtom(position_q - (float)(k) * C, q, q);
                            pseudoAtomXPos.Add((position_q - (float)(k) * C).x);
                            pseudoAtomYPos.Add((position_q - (float)(k) * C).y);
                            pseudoAtomZPos.Add((position_q - (float)(k) * C).z);
                            pseudoAtomName.Add(atomName[q]);
                            pseudoAtomIndex.Add(atomNameIndex[q]);
                            initIndex++;
                        }

                        allAxisCombo = position_q_cryst - new UnityEngine.Vector3(i, j, 0);
                        if ((allAxisCombo.x >= i - (i - 1) - .02) && (allAxisCombo.y >= j - (j - 1) - .02) && (allAxisCombo.z >= k - (k - 1) - .02))
                        {
                            drawAtom(position_q - (float)(i) * A - (float)(j) * B, q, q);
                            pseudoAtomXPos.Add((position_q - (float)(i) * A - (float)(j) * B).x);
                            pseudoAtomYPos.Add((position_q - (float)(i) * A - (float)(j) * B).y);
                            pseudoAtomZPos.Add((position_q - (float)(i) * A - (float)(j) * B).z);
                            pseudoAtomName.Add(atomName[q]);
                            pseudoAtomIndex.Add(atomNameIndex[q]);
                            initIndex++;
                        }

                        allAxisCombo = position_q_cryst - new UnityEngine.Vector3(0, j, k);
                        if ((allAxisCombo.x >= i - (i - 1) - .02) && (allAxisCombo.y >= j - (j - 1) - .02) && (allAxisCombo.z >= k - (k - 1) - .02))
                        {
                            drawAtom(position_q - (float)(j) * B - (float)(k) * C, q, q);
                            pseudoAtomXPos.Add((position_q - (float)(j) * B - (float)(k) * C).x);
                            pseudoAtomYPos.Add((position_q - (float)(j) * B - (float)(k) * C).y);
                            pseudoAtomZPos.Add((position_q - (float)(j) * B - (float)(k) * C).z);
                            pseudoAtomName.Add(atomName[q]);
                            pseudoAtomIndex.Add(atomNameIndex[q]);
                            initIndex++;
                        }

                        allAxisCombo = position_q_cryst - new UnityEngine.Vector3(i, 0, k);
                        if ((allAxisCombo.x >= i - (i - 1) - .02) && (allAxisCombo.y >= j - (j - 1) - .02) && (allAxisCombo.z >= k - (k - 1) - .02))
                        {
                            drawAtom(position_q - (float)(i) * A - (float)(k) * C, q, q);
                            pseudoAtomXPos.Add((position_q - (float)(i) * A - (float)(k) * C).x);
                            pseudoAtomYPos.Add((position_q - (float)(i) * A - (float)(k) * C).y);
                            pseudoAtomZPos.Add((position_q - (float)(i) * A - (float)(k) * C).z);
                            pseudoAtomName.Add(atomName[q]);
                            pseudoAtomIndex.Add(atomNameIndex[q]);
                            initIndex++;
                        }

                        allAxisCombo = position_q_cryst - new UnityEngine.Vector3(i, j, k);
                        if ((allAxisCombo.x >= i - (i - 1) - .02) && (allAxisCombo.y >= j - (j - 1) - .02) && (allAxisCombo.z >= k - (k - 1) - .02))
                        {
                            drawAtom(position_q - (float)(i) * A - (float)(j) * B - (float)(k) * C, q, q);
                            pseudoAtomXPos.Add((position_q - (float)(i) * A - (float)(j) * B - (float)(k) * C).x);
                            pseudoAtomYPos.Add((position_q - (float)(i) * A - (float)(j) * B - (float)(k) * C).y);
                            pseudoAtomZPos.Add((position_q - (float)(i) * A - (float)(j) * B - (float)(k) * C).z);
                            pseudoAtomName.Add(atomName[q]);
                            pseudoAtomIndex.Add(atomNameIndex[q]);
                            initIndex++;
                        }
                    }
                }
            }
        }
    }


    /// <summary>
    /// Rebuilds the supercell scene from scratch for repeat counts x1, x2 and x3, and the order of
    /// steps matters. The old pivot is replaced first, so every sphere, label and outline created
    /// afterwards hangs under the new one. The lists are cleared and reseeded with the base atoms
    /// before any copy is tested, because the duplicate check compares against them. Unlike
    /// superCell, only the seven positive shifts are tried, copies within 0.1 of a stored atom are
    /// skipped, and copies on an upper face are dropped.
    /// </summary>
    public void superCell2(int x1, int x2, int x3)
    {
        // Unity's Destroy takes effect after the current update rather than at once. The field is
        // repointed at a new empty GameObject immediately, so nothing below attaches to the old
        // pivot.
        Destroy(emptyParentRotationPivot);
        emptyParentRotationPivot = new GameObject();
        // Each supercell vector is its lattice vector times its repeat count, component by
        // component: A = (4, 0, 0) with x1 = 3 gives (12, 0, 0). The superLatticeVector arrays are
        // written in place, so they must already hold three entries.
        for (int i = 0; i < 3; i++)
        {
            superLatticeVectorA[i] = x1 * latticeVectorA[i];
            superLatticeVectorB[i] = x2 * latticeVectorB[i];
            superLatticeVectorC[i] = x3 * latticeVectorC[i];
        }

        UnityEngine.Vector3 superLVecA = new UnityEngine.Vector3((float)superLatticeVectorA[0], (float)superLatticeVectorA[1], (float)superLatticeVectorA[2]);
        UnityEngine.Vector3 superLVecB = new UnityEngine.Vector3((float)superLatticeVectorB[0], (float)superLatticeVectorB[1], (float)superLatticeVectorB[2]);
        UnityEngine.Vector3 superLVecC = new UnityEngine.Vector3((float)superLatticeVectorC[0], (float)superLatticeVectorC[1], (float)superLatticeVectorC[2]);


        // The outline is drawn from the enlarged vectors, so it spans all x1 by x2 by x3 cells,
        // and it receives the new pivot.
        drawUnitCell(superLVecA, superLVecB, superLVecC, emptyParentRotationPivot);

        // The camera is looked up by the child name "Main Camera". Transform.Find returns null
        // when no such child exists, and the .gameObject access then throws. The camera goes to
        // the supercell's centre, which is half the sum of the three vectors, pulled back 20 units
        // on z. Super vectors (12, 0, 0), (0, 12, 0) and (0, 0, 12) put it at (6, 6, -14).
        m_cam = transform.Find("Main Camera").gameObject.GetComponent<Camera>();
        m_cam.transform.position = ((superLVecA) / 2 + (superLVecB) / 2 + (superLVecC) / 2) - new UnityEngine.Vector3(0, 0, 20);

        // All six lists are emptied together, so indices restart at 0 and stay aligned.
        // pseudoAtomId is written here and in the copy loops below, but superCell never touches
        // it.
        pseudoAtomIndex.Clear();
        pseudoAtomName.Clear();
        pseudoAtomXPos.Clear();
        pseudoAtomYPos.Clear();
        pseudoAtomZPos.Clear();
        pseudoAtomId.Clear();

        // Copies step by the base lattice vectors, one cell per counter unit, not by the enlarged
        // vectors.
        UnityEngine.Vector3 A = new UnityEngine.Vector3((float)latticeVectorA[0], (float)latticeVectorA[1], (float)latticeVectorA[2]);
        UnityEngine.Vector3 B = new UnityEngine.Vector3((float)latticeVectorB[0], (float)latticeVectorB[1], (float)latticeVectorB[2]);
        UnityEngine.Vector3 C = new UnityEngine.Vector3((float)latticeVectorC[0], (float)latticeVectorC[1], (float)latticeVectorC[2]);

        // Entries 0..nat-1 hold the base atoms, each with its own index as id. Their positions
        // come from xPosFinalAng, while spheres and copies start from xPos. The duplicate check
        // compares copies against these stored values, so a copy landing on a base atom is
        // recognised only when both arrays place atoms alike.
        for (int q = 0; q < nat; q++)
        {
            pseudoAtomXPos.Add(xPosFinalAng[q]);
            pseudoAtomYPos.Add(yPosFinalAng[q]);
            pseudoAtomZPos.Add(zPosFinalAng[q]);
            pseudoAtomName.Add(atomName[q]);
            pseudoAtomId.Add(q);
        }



        // With no atoms, both element matching and sphere drawing are skipped. The copy loops
        // below also do nothing, since they iterate over nat.
        if (nat != 0)
        {

            for (int q = 0; q < nat; q++)
            {
                // The loop does not stop at the first match, so if two symbols compare equal after
                // trimming, the later position in elementSymbols wins. The resulting number
                // selects the CPKcolorRGB row and the atomicRadius entry below.
                for (int k = 0; k < elementSymbols.Length; k++)
                {
                    // If no symbol matches, atomNameIndex[q] keeps its earlier value, and that
                    // value is what pseudoAtomIndex records for the atom. Names are trimmed on both
                    // sides, so padding from the input does not block a match.
                    if (atomName[q].Trim() == elementSymbols[k].Trim())
                    {
                        atomNameIndex[q] = k;
                    }
                }
                // This is appended right after the seed loop above, so entry q of pseudoAtomIndex
                // lines up with entry q of the other lists.
                pseudoAtomIndex.Add(atomNameIndex[q]);
            }




            // adding atoms

            for (int i = 0; i < nat; i++)
            {
                // Creates one sphere per base atom, named by its index. s is a shared field, so
                // after the loop it holds the last sphere created.
                s = GameObject.CreatePrimitive(PrimitiveType.Sphere);
                s.name = i.ToString();

                // Each sphere gets its own Standard-shader material. Its color comes from the CPK
                // row picked by its element number, with full alpha, and it has fixed metallic
                // 0.41 and smoothness 0.56.
                Material aMaterial = new Material(Shader.Find("Standard"));
                Color32 currentColor = new Color32((byte)CPKcolorRGB[atomNameIndex[i], 0], (byte)CPKcolorRGB[atomNameIndex[i], 1], (byte)CPKcolorRGB[atomNameIndex[i], 2], 255);
                aMaterial.SetFloat("_Metallic", .41f);
                aMaterial.SetFloat("_Glossiness", .56f);
                aMaterial.color = currentColor;
                s.GetComponent<Renderer>().material = aMaterial;

                // Scaling makes the sphere's rendered height equal to the element's atomicRadius
                // value. defUnitLen is the fresh primitive's world height, so with defUnitLen 1
                // and a radius string "0.77", each axis scale becomes 0.77. float.Parse throws
                // FormatException on text that is not a number.
                float defUnitLen = s.GetComponent<Renderer>().bounds.size.y;
                UnityEngine.Vector3 incUnit = s.transform.localScale;
                incUnit.x = incUnit.x * (float.Parse(atomicRadius[atomNameIndex[i]])) / defUnitLen;
                incUnit.y = incUnit.y * (float.Parse(atomicRadius[atomNameIndex[i]])) / defUnitLen;
                incUnit.z = incUnit.z * (float.Parse(atomicRadius[atomNameIndex[i]])) / defUnitLen;
                s.transform.localScale = incUnit;


                s.transform.position = new UnityEngine.Vector3((float)xPos[i], (float)yPos[i], (float)zPos[i]) ;

                // Assigning transform.parent keeps the world position already set, so the sphere
                // stays in place while joining the pivot.
                s.transform.parent = emptyParentRotationPivot.transform;

                // Each label is a separate GameObject carrying a black TextMesh that shows the
                // atom's index, with character size 0.1 and font size 50.
                var textLabel = new GameObject();
                textLabel.name = i.ToString() + "textLabel";
                var textMesh = textLabel.AddComponent<TextMesh>();
                textMesh.text = i.ToString();
                textMesh.characterSize = 0.1f;
                textMesh.fontSize = 50;
                textMesh.color = Color.black;
                textLabel.transform.position = s.transform.position;
                textMesh.transform.localPosition = s.transform.position;
                // LookAt points the label's forward axis at the camera. The 180-degree turn about
                // y below then reverses that facing.
                textLabel.transform.LookAt(m_cam.transform);
                // A zero scale collapses the label so it draws at no visible size, though it is
                // still created, positioned and parented.
                textLabel.transform.localScale = new UnityEngine.Vector3(0F, 0F, 0F);
                textMesh.transform.Rotate(0.0f, 180.0f, 0.0f);
                textLabel.transform.parent = emptyParentRotationPivot.transform;



            }




        }
        // Ids for new copies start at nat, right after the base atoms' ids 0..nat-1.
        int initIndex = nat;
        for (int i = 1; i <= x1; i++)
        {
            for (int j = 1; j <= x2; j++)
            {
                for (int k = 1; k <= x3; k++)
                {
                    for (int q = 0; q < nat; q++)
                    {
                        UnityEngine.Vector3 position_q_cryst = new UnityEngine.Vector3((float)System.Double.Parse(xPosFinalCryst[q].ToString()), (float)System.Double.Parse(yPosFinalCryst[q].ToString()), (float)System.Double.Parse(zPosFinalCryst[q].ToString()));
                        UnityEngine.Vector3 position_q = new UnityEngine.Vector3((float)xPos[q], (float)yPos[q], (float)zPos[q]);

                        UnityEngine.Vector3 allAxisCombo = position_q_cryst + new UnityEngine.Vector3(i, 0, 0);

                        if ((allAxisCombo.x <= x1 + 0.2) && (allAxisCombo.y <= x2 + 0.2) && (allAxisCombo.z <= x3 + 0.2))
                        {
                            // This is the duplicate check. A copy is skipped if any stored atom,
                            // whether a base atom or an earlier copy from this call, lies within
                            // 0.1 of it on x, y and z separately, which makes a box rather than a
                            // sphere. Accepted copies are appended as the loops run, so the
                            // repeats of a shift like (1, 0, 0) across later j and k passes land
                            // on the first copy and are dropped. The scan covers every stored
                            // entry, so its cost grows with the list length.
                            int skipCopy = 0;
                            for (int l = 0; l < pseudoAtomName.Count; l++)
                            {
                                if (System.Math.Abs((position_q + (float)(i) * A).x - pseudoAtomXPos[l]) <= 0.1)
                                {
                                    if (System.Math.Abs((position_q + (float)(i) * A).y - pseudoAtomYPos[l]) <= 0.1)
                                    {
                                        if (System.Math.Abs((position_q + (float)(i) * A).z - pseudoAtomZPos[l]) <= 0.1)
                                        {
                                            skipCopy = 1;
                                        }
                                    }
                                }
                            }
                            // This is the upper-face check. 0.2 divided by the vector length turns
                            // a distance of 0.2 into fractional units along that axis, so with |A|
                            // = 4 the window is 0.05. Any one axis inside its window drops the
                            // copy: with x1 = 2, an atom at fractional x 0 shifted by 2 gives 2.0
                            // and is dropped. Together with the bound above, a coordinate survives
                            // only below x1 minus the window, or between x1 plus the window and x1
                            // + 0.2.
                            if ((System.Math.Abs(allAxisCombo.x - x1) <= 0.2 / A.magnitude) || (System.Math.Abs(allAxisCombo.y - x2) <= 0.2 / B.magnitude) || (System.Math.Abs(allAxisCombo.z - x3) <= 0.2 / C.magnitude))
                            {
                                skipCopy = 1;
                            }
                            if (skipCopy == 0)
                            {
                                // returnIndex picks the id: the source index q for some copies
                                // near the upper faces, otherwise initIndex. drawAtom gets that id
                                // plus q as the source atom, and pseudoAtomId stores the same id.
                                // initIndex advances for every added copy, including those given
                                // q, so after such a copy the next new id skips one number.
                                int finalIndex = returnIndex(allAxisCombo, position_q_cryst, x1, x2, x3, q, initIndex);
                                drawAtom(position_q + (float)(i) * A, finalIndex, q);
                                pseudoAtomId.Add(finalIndex);

                                pseudoAtomXPos.Add((position_q + (float)(i) * A).x);
                                pseudoAtomYPos.Add((position_q + (float)(i) * A).y);
                                pseudoAtomZPos.Add((position_q + (float)(i) * A).z);
                                pseudoAtomName.Add(atomName[q]);
                                pseudoAtomIndex.Add(atomNameIndex[q]);
                                initIndex++;
                            }
                        }

                        // This is the B-only shift. It uses the same bound, duplicate check and
                        // face check as the A-only shift.
                        allAxisCombo = position_q_cryst + new UnityEngine.Vector3(0, j, 0);
                        if ((allAxisCombo.x <= x1 + 0.2) && (allAxisCombo.y <= x2 + 0.2) && (allAxisCombo.z <= x3 + 0.2))
                        {
                            int skipCopy = 0;
                            for (int l = 0; l < pseudoAtomName.Count; l++)
                            {
                                if (System.Math.Abs((position_q + (float)(j) * B).x - pseudoAtomXPos[l]) <= 0.1)
                                {
                                    if (System.Math.Abs((position_q + (float)(j) * B).y - pseudoAtomYPos[l]) <= 0.1)
                                    {
                                        if (System.Math.Abs((position_q + (float)(j) * B).z - pseudoAtomZPos[l]) <= 0.1)
                                        {
                                            skipCopy = 1;
                                        }
                                    }
                                }
                            }
                            if ((System.Math.Abs(allAxisCombo.x - x1) <= 0.2 / A.magnitude) || (System.Math.Abs(allAxisCombo.y - x2) <= 0.2 / B.magnitude) || (System.Math.Abs(allAxisCombo.z - x3) <= 0.2 / C.magnitude))
                            {
                                skipCopy = 1;
                            }
                            if (skipCopy == 0)
                            {
                                int finalIndex = returnIndex(allAxisCombo, position_q_cryst, x1, x2, x3, q, initIndex);
                                drawAtom(position_q + (float)(j) * B, finalIndex, q);
                                pseudoAtomId.Add(finalIndex);

                                pseudoAtomXPos.Add((position_q + (float)(j) * B).x);
                                pseudoAtomYPos.Add((position_q + (float)(j) * B).y);
                                pseudoAtomZPos.Add((position_q + (float)(j) * B).z);
                                pseudoAtomName.Add(atomName[q]);
                                pseudoAtomIndex.Add(atomNameIndex[q]);
                                initIndex++;
                            }
                        }

                        allAxisCombo = position_q_cryst + new UnityEngine.Vector3(0, 0, k);
                        if ((allAxisCombo.x <= x1 + 0.2) && (allAxisCombo.y <= x2 + 0.2) && (allAxisCombo.z <= x3 + 0.2))
                        {
                            int skipCopy = 0;
                            for (int l = 0; l < pseudoAtomName.Count; l++)
                            {
                                if (System.Math.Abs((position_q + (float)(k) * C).x - pseudoAtomXPos[l]) <= 0.1)
                                {
                                    if (System.Math.Abs((position_q + (float)(k) * C).y - pseudoAtomYPos[l]) <= 0.1)
                                    {
                                        if (System.Math.Abs((position_q + (float)(k) * C).z - pseudoAtomZPos[l]) <= 0.1)
                                        {
                                            skipCopy = 1;
                                        }
                                    }
                                }
                            }
                            if ((System.Math.Abs(allAxisCombo.x - x1) <= 0.2 / A.magnitude) || (System.Math.Abs(allAxisCombo.y - x2) <= 0.2 / B.magnitude) || (System.Math.Abs(allAxisCombo.z - x3) <= 0.2 / C.magnitude))
                            {
                                skipCopy = 1;
                            }
                            if (skipCopy == 0)
                            {
                                int finalIndex = returnIndex(allAxisCombo, position_q_cryst, x1, x2, x3, q, initIndex);
                                drawAtom(position_q + (float)(k) * C, finalIndex, q);
                                pseudoAtomId.Add(finalIndex);

                                pseudoAtomXPos.Add((position_q + (float)(k) * C).x);
                                pseudoAtomYPos.Add((position_q + (float)(k) * C).y);
                                pseudoAtomZPos.Add((position_q + (float)(k) * C).z);
                                pseudoAtomName.Add(atomName[q]);
                                pseudoAtomIndex.Add(atomNameIndex[q]);
                                initIndex++;
                            }
                        }

                        // For two-axis shifts, the duplicate check compares the combined Cartesian
                        // position position_q + iA + jB.
                        allAxisCombo = position_q_cryst + new UnityEngine.Vector3(i, j, 0);
                        if ((allAxisCombo.x <= x1 + 0.2) && (allAxisCombo.y <= x2 + 0.2) && (allAxisCombo.z <= x3 + 0.2))
                        {
                            int skipCopy = 0;
                            for (int l = 0; l < pseudoAtomName.Count; l++)
                            {
                                if (System.Math.Abs((position_q + (float)(i) * A + (float)(j) * B).x - pseudoAtomXPos[l]) <= 0.1)
                                {
                                    if (System.Math.Abs((position_q + (float)(i) * A + (float)(j) * B).y - pseudoAtomYPos[l]) <= 0.1)
                                    {
                                        if (System.Math.Abs((position_q + (float)(i) * A + (float)(j) * B).z - pseudoAtomZPos[l]) <= 0.1)
                                        {
                                            skipCopy = 1;
                                        }
                                    }
                                }
                            }
                            if ((System.Math.Abs(allAxisCombo.x - x1) <= 0.2 / A.magnitude) || (System.Math.Abs(allAxisCombo.y - x2) <= 0.2 / B.magnitude) || (System.Math.Abs(allAxisCombo.z - x3) <= 0.2 / C.magnitude))
                            {
                                skipCopy = 1;
                            }
                            if (skipCopy == 0)
                            {
                                int finalIndex = returnIndex(allAxisCombo, position_q_cryst, x1, x2, x3, q, initIndex);
                                drawAtom(position_q + (float)(i) * A + (float)(j) * B, finalIndex, q);
                                pseudoAtomId.Add(finalIndex);

                                pseudoAtomXPos.Add((position_q + (float)(i) * A + (float)(j) * B).x);
                                pseudoAtomYPos.Add((position_q + (float)(i) * A + (float)(j) * B).y);
                                pseudoAtomZPos.Add((position_q + (float)(i) * A + (float)(j) * B).z);
                                pseudoAtomName.Add(atomName[q]);
                                pseudoAtomIndex.Add(atomNameIndex[q]);
                                initIndex++;
                            }
                        }

                        allAxisCombo = position_q_cryst + new UnityEngine.Vector3(0, j, k);
                        if ((allAxisCombo.x <= x1 + 0.2) && (allAxisCombo.y <= x2 + 0.2) && (allAxisCombo.z <= x3 + 0.2))
                        {
                            int skipCopy = 0;
                            for (int l = 0; l < pseudoAtomName.Count; l++)
                            {
                                if (System.Math.Abs((position_q + (float)(j) * B + (float)(k) * C).x - pseudoAtomXPos[l]) <= 0.1)
                                {
                                    if (System.Math.Abs((position_q + (float)(j) * B + (float)(k) * C).y - pseudoAtomYPos[l]) <= 0.1)
                                    {
                                        if (System.Math.Abs((position_q + (float)(j) * B + (float)(k) * C).z - pseudoAtomZPos[l]) <= 0.1)
                                        {
                                            skipCopy = 1;
                                        }
                                    }
                                }
                            }
                            if ((System.Math.Abs(allAxisCombo.x - x1) <= 0.2 / A.magnitude) || (System.Math.Abs(allAxisCombo.y - x2) <= 0.2 / B.magnitude) || (System.Math.Abs(allAxisCombo.z - x3) <= 0.2 / C.magnitude))
                            {
                                skipCopy = 1;
                            }
                            if (skipCopy == 0)
                            {
                                int finalIndex = returnIndex(allAxisCombo, position_q_cryst, x1, x2, x3, q, initIndex);
                                drawAtom(position_q + (float)(j) * B + (float)(k) * C, finalIndex, q);
                                pseudoAtomId.Add(finalIndex);

                                pseudoAtomXPos.Add((position_q + (float)(j) * B + (float)(k) * C).x);
                                pseudoAtomYPos.Add((position_q + (float)(j) * B + (float)(k) * C).y);
                                pseudoAtomZPos.Add((position_q + (float)(j) * B + (float)(k) * C).z);
                                pseudoAtomName.Add(atomName[q]);
                                pseudoAtomIndex.Add(atomNameIndex[q]);
                                initIndex++;
                            }
                        }

                        allAxisCombo = position_q_cryst + new UnityEngine.Vector3(i, 0, k);
                        if ((allAxisCombo.x <= x1 + 0.2) && (allAxisCombo.y <= x2 + 0.2) && (allAxisCombo.z <= x3 + 0.2))
                        {
                            int skipCopy = 0;
                            for (int l = 0; l < pseudoAtomName.Count; l++)
                            {
                                if (System.Math.Abs((position_q + (float)(i) * A + (float)(k) * C).x - pseudoAtomXPos[l]) <= 0.1)
                                {
                                    if (System.Math.Abs((position_q + (float)(i) * A + (float)(k) * C).y - pseudoAtomYPos[l]) <= 0.1)
                                    {
                                        if (System.Math.Abs((position_q + (float)(i) * A + (float)(k) * C).z - pseudoAtomZPos[l]) <= 0.1)
                                        {
                                            skipCopy = 1;
                                        }
                                    }
                                }
                            }
                            if ((System.Math.Abs(allAxisCombo.x - x1) <= 0.2 / A.magnitude) || (System.Math.Abs(allAxisCombo.y - x2) <= 0.2 / B.magnitude) || (System.Math.Abs(allAxisCombo.z - x3) <= 0.2 / C.magnitude))
                            {
                                skipCopy = 1;
                            }
                            if (skipCopy == 0)
                            {
                                int finalIndex = returnIndex(allAxisCombo, position_q_cryst, x1, x2, x3, q, initIndex);
                                drawAtom(position_q + (float)(i) * A + (float)(k) * C, finalIndex, q);
                                pseudoAtomId.Add(finalIndex);

                                pseudoAtomXPos.Add((position_q + (float)(i) * A + (float)(k) * C).x);
                                pseudoAtomYPos.Add((position_q + (float)(i) * A + (float)(k) * C).y);
                                pseudoAtomZPos.Add((position_q + (float)(i) * A + (float)(k) * C).z);
                                pseudoAtomName.Add(atomName[q]);
                                pseudoAtomIndex.Add(atomNameIndex[q]);
                                initIndex++;
                            }
                        }

                        // Example with x1 = x2 = x3 = 2 and an atom at fractional (0, 0, 0): i = j
                        // = k = 1 gives (1, 1, 1), which is added unless a stored atom already
                        // sits at A + B + C. i = j = k = 2 gives (2, 2, 2), which the face check
                        // drops.
                        allAxisCombo = position_q_cryst + new UnityEngine.Vector3(i, j, k);
                        if ((allAxisCombo.x <= x1 + 0.2) && (allAxisCombo.y <= x2 + 0.2) && (allAxisCombo.z <= x3 + 0.2))
                        {
                            int skipCopy = 0;
                            for (int l = 0; l < pseudoAtomName.Count; l++)
                            {
                                if (System.Math.Abs((position_q + (float)(i) * A + (float)(j) * B + (float)(k) * C).x - pseudoAtomXPos[l]) <= 0.1)
                                {
                                    if (System.Math.Abs((position_q + (float)(i) * A + (float)(j) * B + (float)(k) * C).y - pseudoAtomYPos[l]) <= 0.1)
                                    {
                                        if (System.Math.Abs((position_q + (float)(i) * A + (float)(j) * B + (float)(k) * C).z - pseudoAtomZPos[l]) <= 0.1)
                                        {
                                            skipCopy = 1;
                                        }
                                    }
                                }
                            }
                            if ((System.Math.Abs(allAxisCombo.x - x1) <= 0.2 / A.magnitude) || (System.Math.Abs(allAxisCombo.y - x2) <= 0.2 / B.magnitude) || (System.Math.Abs(allAxisCombo.z - x3) <= 0.2 / C.magnitude))
                            {
                                skipCopy = 1;
                            }
                            if (skipCopy == 0)
                            {
                                int finalIndex = returnIndex(allAxisCombo, position_q_cryst, x1, x2, x3, q, initIndex);
                                drawAtom(position_q + (float)(i) * A + (float)(j) * B + (float)(k) * C, finalIndex, q);
                                pseudoAtomId.Add(finalIndex);

                                pseudoAtomXPos.Add((position_q + (float)(i) * A + (float)(j) * B + (float)(k) * C).x);
                                pseudoAtomYPos.Add((position_q + (float)(i) * A + (float)(j) * B + (float)(k) * C).y);
                                pseudoAtomZPos.Add((position_q + (float)(i) * A + (float)(j) * B + (float)(k) * C).z);
                                pseudoAtomName.Add(atomName[q]);
                                pseudoAtomIndex.Add(atomNameIndex[q]);
                                initIndex++;
                            }
                        }
                    }
                }
            }
        }
    }






    /// <summary>
    /// Returns q, the source atom's index, when the copy reaches the supercell's upper bound on
    /// exactly the axes where the source atom sits at fractional 0, each judged within 0.2. Any
    /// other pattern returns initIndex. ithPosition is the unshifted fractional position and
    /// allAxisCombo the shifted one. Seven branches cover the patterns with at least one axis at 0,
    /// and an atom away from 0 on all three axes gets initIndex. Example with x1 = x2 = x3 = 2: an
    /// atom at (0, 0, 0.5) shifted to (2, 2, 0.5) matches on x and y only, so it gets q.
    /// </summary>
    public int returnIndex(UnityEngine.Vector3 allAxisCombo, UnityEngine.Vector3 ithPosition, int x1, int x2, int x3, int q, int initIndex)
    {
        // This default is kept when no branch matches, or when a branch's pattern holds but the
        // shifted position does not.
        int finalIndex = initIndex;
        // This branch is for a source at 0 on all three axes, which gets q only if the copy
        // reaches the bound on all three, such as (0, 0, 0) shifted to (x1, x2, x3). Called from
        // superCell2, copies within 0.2 divided by the vector length of a bound are already
        // dropped. So any q result there needs that window narrower than 0.2, meaning a lattice
        // vector longer than 1 on each matched axis.
        if (System.Math.Abs(ithPosition.x) <= 0.2 && System.Math.Abs(ithPosition.y) <= 0.2 && System.Math.Abs(ithPosition.z) <= 0.2)
        {
            if (System.Math.Abs(allAxisCombo.x - x1) <= 0.2 && System.Math.Abs(allAxisCombo.y - x2) <= 0.2 && System.Math.Abs(allAxisCombo.z - x3) <= 0.2)
            {
                finalIndex = q;
            }
        }

        else if (System.Math.Abs(ithPosition.x) <= 0.2 && System.Math.Abs(ithPosition.y) <= 0.2 && System.Math.Abs(ithPosition.z) > 0.2)
        {
            if (System.Math.Abs(allAxisCombo.x - x1) <= 0.2 && System.Math.Abs(allAxisCombo.y - x2) <= 0.2 && System.Math.Abs(allAxisCombo.z - x3) > 0.2)
            {
                finalIndex = q;
            }
        }

       else if (System.Math.Abs(ithPosition.x) <= 0.2 && System.Math.Abs(ithPosition.y) > 0.2 && System.Math.Abs(ithPosition.z) <= 0.2)
        {
            if (System.Math.Abs(allAxisCombo.x - x1) <= 0.2 && System.Math.Abs(allAxisCombo.y - x2) > 0.2 && System.Math.Abs(allAxisCombo.z - x3) <= 0.2)
            {
                finalIndex = q;
            }
        }
        else if (System.Math.Abs(ithPosition.x) > 0.2 && System.Math.Abs(ithPosition.y) <= 0.2 && System.Math.Abs(ithPosition.z) > 0.2)
        {
            // This branch is for y at 0 with x and z away from 0. The copy must reach x2 on y
            // while staying more than 0.2 from x1 and x3.
            if (System.Math.Abs(allAxisCombo.x - x1) > 0.2 && System.Math.Abs(allAxisCombo.y - x2) <= 0.2 && System.Math.Abs(allAxisCombo.z - x3) > 0.2)
            {
                finalIndex = q;
            }
        }
        else if (System.Math.Abs(ithPosition.x) <= 0.2 && System.Math.Abs(ithPosition.y) > 0.2 && System.Math.Abs(ithPosition.z) > 0.2)
        {
            if (System.Math.Abs(allAxisCombo.x - x1) <= 0.2 && System.Math.Abs(allAxisCombo.y - x2) > 0.2 && System.Math.Abs(allAxisCombo.z - x3) > 0.2)
            {
                finalIndex = q;
            }
        }
        else if (System.Math.Abs(ithPosition.x) > 0.2 && System.Math.Abs(ithPosition.y) <= 0.2 && System.Math.Abs(ithPosition.z) <= 0.2)
        {
            if (System.Math.Abs(allAxisCombo.x - x1) > 0.2 && System.Math.Abs(allAxisCombo.y - x2) <= 0.2 && System.Math.Abs(allAxisCombo.z - x3) <= 0.2)
            {
                finalIndex = q;
            }
        }
        else if (System.Math.Abs(ithPosition.x) > 0.2 && System.Math.Abs(ithPosition.y) > 0.2 && System.Math.Abs(ithPosition.z) <= 0.2)
        {
            if (System.Math.Abs(allAxisCombo.x - x1) > 0.2 && System.Math.Abs(allAxisCombo.y - x2) > 0.2 && System.Math.Abs(allAxisCombo.z - x3) <= 0.2)
            {
                finalIndex = q;
            }
        }
        else 
        {
            // This is reached only when the source atom is more than 0.2 from 0 on every axis, and
            // it repeats the default.
            finalIndex = initIndex;
        }
        return finalIndex;
    }
    /// <summary>
    /// Returns the largest of three ints. On ties, the first tied argument in a, b, c order is
    /// returned, which has the same value.
    /// </summary>
    public int max(int a, int b, int c)
    {
        if (a >= b && a >= c)
        {
            return a;
        }
        if (b >= a && b >= c)
        {
            return b;
        }
        if (c >= a && c >= b)
        {
            return c;
        }
        return a;
    }
}
