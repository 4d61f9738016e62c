/*
 * Creates pipe parts through CPropFactory and, on each Pop, hands the popped part's ComponentData
 * three point lists (left, middle, right) read from the pipe model's mesh vertices. The pipe name
 * is taken once from the second segment of the prefab path, and it selects which vertex indices or
 * sampling rule InitListFromVert applies. The lists are built on the first Pop that returns a
 * part, from that part's mesh, and are then reused for every later Pop. Only the NewComponent9
 * branch also fills a second set of lists, which goes through InitOtherPos. IsUnity4_7 decides
 * which of two index layouts each branch uses.
 */
using UnityEngine;
using System.Collections.Generic;

public class Pipe:CPropFactory {

    /// <summary>
    /// Second segment of the path, so "Pipe/NewComponent3" gives "NewComponent3". It is empty for
    /// "Pipe/ComponentStartPoint", which makes Pop skip all point setup. It is also the child name
    /// searched for when looking up the mesh and the ComponentData.
    /// </summary>
    private string m_strPipeName;
    /// <summary>
    /// Left, middle and right point lists, filled by InitListFromVert. They stay null until the
    /// first Pop that gets a part, and that null state is what triggers building them.
    /// </summary>
    protected List<Vector3> m_listLeftPos;
    protected List<Vector3> m_listMidPos;
    protected List<Vector3> m_listRightPos;
    /// <summary>
    /// Second set of lists. In this class only the NewComponent9 branch creates them, and Pop
    /// passes them on only when they are non-null.
    /// </summary>
    protected List<Vector3> m_otherLeftPos;
    protected List<Vector3> m_otherMidPos;
    protected List<Vector3> m_otherRightPos;

    /// <summary>
    /// Gives the path to the base and keeps its second segment as the pipe name.
    /// </summary>
    public Pipe(string path)
        : base(path)
    {
        InitData(path);
    }

    /// <summary>
    /// Gives the base the prefab directly; here the path only supplies the pipe name.
    /// </summary>
    public Pipe(string path, GameObject prefabPipe) : base( prefabPipe)
    {
        InitData(path);
    }

    /// <summary>
    /// The path needs at least one '/' unless it is exactly "Pipe/ComponentStartPoint"; otherwise
    /// reading _arr[1] throws IndexOutOfRangeException. A path like "Pipe/NewComponent3/Extra"
    /// still yields "NewComponent3".
    /// </summary>
    private void InitData(string path)
    {
       m_strPipeName = string.Empty;

       string[] _arr = path.Split(new char[] { '/' });
       if (!path.Equals("Pipe/ComponentStartPoint"))
       {
           m_strPipeName = _arr[1];
       }
    }

    /// <summary>
    /// Looks for a MeshFilter on the object, then on its child named after the pipe. It reads the
    /// shared mesh's local-space vertices and hands them to InitListFromVert.
    /// </summary>
    private void InitListPosData(GameObject objPipe)
    {
        // The lists are created before any lookup. If no mesh is found they stay empty rather than
        // null, so Pop's null check never retries for this Pipe.
        m_listLeftPos = new List<Vector3>();
        m_listMidPos = new List<Vector3>();
        m_listRightPos = new List<Vector3>();

        MeshFilter _meshFilter = objPipe.GetComponent<MeshFilter>();
        if (_meshFilter == null)
        {
            Transform _transform = objPipe.transform.FindChild(m_strPipeName);
            if (_transform == null)
            {
                return;
            }

            _meshFilter = _transform.gameObject.GetComponent<MeshFilter>();
            if (_meshFilter == null)
            {
                return;
            }
        }
        Mesh _mesh = _meshFilter.sharedMesh;
        
        if (_mesh == null)
        {
            
           // A MeshFilter with no mesh logs the pipe name and leaves the lists empty.
           Debug.Log(m_strPipeName);
           return;
        }
        Vector3[] _arrVert = _mesh.vertices;

        InitListFromVert(_arrVert);
    }

    /// <summary>
    /// Picks a branch by pipe name, then by IsUnity4_7. It fills the lists either from fixed vertex
    /// index runs or by sampling along z. An unrecognised name leaves all lists empty. Direct
    /// indexing is not range-checked, so a mesh with too few vertices throws
    /// IndexOutOfRangeException; BatchAddVert and the NewComponent1/8 length test are the only
    /// guards.
    /// </summary>
    private void InitListFromVert(Vector3[] arrVert)
    {
        // Read once; inside every name branch it picks between two vertex index layouts.
        bool isUnity4_7 = IsUnity4_7();

        int iLength = arrVert.Length;

        if (m_strPipeName.Equals("NewComponent0"))
        {
            if (isUnity4_7)
            {
                // Samples the straight section every 3.98 units of z. It starts one step below
                // vertex 7's z and stops once z is no longer above vertex 6's z. With a start z of
                // 0 and an end z of -10, it adds points at -3.98 and -7.96, and -11.94 ends the
                // loop. Middle and right keep their own vertex's x and y but share the left
                // point's z.
                Vector3 _leftVector = arrVert[7];
                float _zOffset = 3.98f;
                _leftVector.z -= _zOffset;
                while (_leftVector.z > arrVert[6].z)
                {
                    m_listLeftPos.Add(_leftVector);
                    m_listMidPos.Add(new Vector3(arrVert[11].x, arrVert[11].y, _leftVector.z));
                    m_listRightPos.Add(new Vector3(arrVert[15].x, arrVert[15].y, _leftVector.z));

                    _leftVector.z -= _zOffset;
                }
                
            }
            else
            {
                // Same sampling with the other layout's vertices. If the end z is not below the
                // start z minus 3.98, no points are added.
                Vector3 _leftVector = arrVert[3];
                float _zOffset = 3.98f;
                _leftVector.z -= _zOffset;
                while (_leftVector.z > arrVert[18].z)
                {
                    m_listLeftPos.Add(_leftVector);
                    m_listMidPos.Add(new Vector3(arrVert[5].x, arrVert[5].y, _leftVector.z));
                    m_listRightPos.Add(new Vector3(arrVert[7].x, arrVert[7].y, _leftVector.z));

                    _leftVector.z -= _zOffset;
                }
            }
        }
        else if (m_strPipeName.Equals("NewComponent2") || m_strPipeName.Equals("NewComponent3") || m_strPipeName.Equals("NewComponent4"))
        {
            if (isUnity4_7)
            {
                // Each list gets one leading vertex and two inclusive runs: 1+75+5, 1+74+6 and
                // 1+73+7, so all three hold 81 points.
                m_listLeftPos.Add(arrVert[889]);
                BatchAddVert(563, 637, m_listLeftPos, arrVert);
                BatchAddVert(643, 647, m_listLeftPos, arrVert);

                m_listMidPos.Add(arrVert[891]);
                BatchAddVert(400, 473, m_listMidPos, arrVert);
                BatchAddVert(480, 485, m_listMidPos, arrVert);

                m_listRightPos.Add(arrVert[893]);
                BatchAddVert(237, 309, m_listRightPos, arrVert);
                BatchAddVert(317, 323, m_listRightPos, arrVert);
            }
            else { 
                // Three inclusive 80-vertex runs; in this branch the lowest run goes to the right
                // list.
                for (int i = 251; i <= 330; i++)
                {
                    m_listRightPos.Add(arrVert[i]);
                }
                for (int i = 411; i <= 490; i++)
                {
                    m_listMidPos.Add(arrVert[i]);
                }
                for (int i = 571; i <= 650; i++)
                {
                    m_listLeftPos.Add(arrVert[i]);
                }
            }
        }
        else if (m_strPipeName.Equals("NewComponent7"))
        {
            if (isUnity4_7)
            {
                // Same vertex indices as the NewComponent2/3/4 branch, with the left and right
                // lists swapped.
                m_listLeftPos.Add(arrVert[893]);
                BatchAddVert(237, 309, m_listLeftPos, arrVert);
                BatchAddVert(317, 323, m_listLeftPos, arrVert);

                m_listMidPos.Add(arrVert[891]);
                BatchAddVert(400, 473, m_listMidPos, arrVert);
                BatchAddVert(480, 485, m_listMidPos, arrVert);

                m_listRightPos.Add(arrVert[889]);
                BatchAddVert(563, 637, m_listRightPos, arrVert);
                BatchAddVert(643, 647, m_listRightPos, arrVert);

            }
            else { 
                // Again the NewComponent2/3/4 runs, with left and right swapped.
                for (int i = 251; i <= 330; i++)
                {
                    m_listLeftPos.Add(arrVert[i]);
                }
                for (int i = 411; i <= 490; i++)
                {
                    m_listMidPos.Add(arrVert[i]);
                }
                for (int i = 571; i <= 650; i++)
                {
                    m_listRightPos.Add(arrVert[i]);
                }
            }
        }
        else if (m_strPipeName.Equals("NewComponent18") || m_strPipeName.Equals("NewComponent19"))
        {
            if (isUnity4_7)
            {
                // These runs are read backwards because BatchAddVert walks down when begin > end,
                // which reverses the point order. For example, 647..643 then 637..562 gives 5+76 =
                // 81 points; middle (6+75) and left (7+74) also reach 81.
                BatchAddVert(647, 643, m_listRightPos, arrVert);
                BatchAddVert(637, 562, m_listRightPos, arrVert);

                BatchAddVert(485, 480, m_listMidPos, arrVert);
                BatchAddVert(473, 399, m_listMidPos, arrVert);

                BatchAddVert(323, 317, m_listLeftPos, arrVert);
                BatchAddVert(309, 236, m_listLeftPos, arrVert);
            }
            else { 
                // Each list walks down 79 vertices and then appends one extra vertex at its end,
                // giving 80 points per list.
                for (int i = 329; i >= 251; i--)
                {
                    m_listLeftPos.Add(arrVert[i]);
                }
                m_listLeftPos.Add(arrVert[3]);
                for (int i = 489; i >= 411; i--)
                {
                    m_listMidPos.Add(arrVert[i]);
                }
                m_listMidPos.Add(arrVert[5]);
                for (int i = 649; i >= 571; i--)
                {
                    m_listRightPos.Add(arrVert[i]);
                }
                m_listRightPos.Add(arrVert[7]);
            }
        }
        else if (m_strPipeName.Equals("NewComponent5"))
        {
            if (isUnity4_7)
            {
                // Same pattern as the NewComponent7 layout, one leading vertex plus two runs per
                // list, but with shifted ranges. All three lists again reach 81 points.
                m_listLeftPos.Add(arrVert[893]);
                BatchAddVert(555, 629, m_listLeftPos, arrVert);
                BatchAddVert(635, 639, m_listLeftPos, arrVert);

                m_listMidPos.Add(arrVert[891]);
                BatchAddVert(394, 467, m_listMidPos, arrVert);
                BatchAddVert(474, 479, m_listMidPos, arrVert);

                m_listRightPos.Add(arrVert[889]);
                BatchAddVert(233, 305, m_listRightPos, arrVert);
                BatchAddVert(313, 319, m_listRightPos, arrVert);
            }
            else { 
                // Three 80-vertex runs, with the left list taking the highest range.
                for (int i = 560; i <= 639; i++)
                {
                    m_listLeftPos.Add(arrVert[i]);
                }
                for (int i = 400; i <= 479; i++)
                {
                    m_listMidPos.Add(arrVert[i]);
                }
                for (int i = 240; i <= 319; i++)
                {
                    m_listRightPos.Add(arrVert[i]);
                }
            }
        }
        else if (m_strPipeName.Equals("NewComponent6"))
        {
            if (isUnity4_7)
            {
                // Identical to the NewComponent0 branch: same start and end vertices, same 3.98
                // step, same indices.
                Vector3 _leftVector = arrVert[7];
                float _zOffset = 3.98f;
                _leftVector.z -= _zOffset;
                while (_leftVector.z > arrVert[6].z)
                {
                    
                    m_listLeftPos.Add(_leftVector);
                    m_listMidPos.Add(new Vector3(arrVert[11].x, arrVert[11].y, _leftVector.z));
                    m_listRightPos.Add(new Vector3(arrVert[15].x, arrVert[15].y, _leftVector.z));

                    _leftVector.z -= _zOffset;
                }

            }
            else { 
                Vector3 _leftVector = arrVert[3];
                float _zOffset = 3.98f;
                _leftVector.z -= _zOffset;
                while (_leftVector.z > arrVert[18].z)
                {
                    m_listLeftPos.Add(_leftVector);
                    m_listMidPos.Add(new Vector3(arrVert[5].x, arrVert[5].y, _leftVector.z));
                    m_listRightPos.Add(new Vector3(arrVert[7].x, arrVert[7].y, _leftVector.z));
                    _leftVector.z -= _zOffset;
                }
            }
        }
        else if (m_strPipeName.Equals("NewComponent9"))
        {
            if (isUnity4_7)
            {
                // Builds each main list from short runs and single vertices, in the order listed.
                // Left, middle and right each reach 61 points as long as every BatchAddVert call
                // is in range, because an out-of-range call adds nothing.
                BatchAddVert(44,53,m_listLeftPos,arrVert);
                BatchAddVert(61,67,m_listLeftPos,arrVert);
                BatchAddVert(1377,1413,m_listLeftPos,arrVert);
                BatchAddVert(1421,1427,m_listLeftPos,arrVert);

                BatchAddVert(79,83,m_listMidPos,arrVert);
                BatchAddVert(169, 174, m_listMidPos, arrVert);
                BatchAddVert(181,185,m_listMidPos,arrVert);
                
                BatchAddVert(1467,1505,m_listMidPos,arrVert);
                BatchAddVert(1512,1517,m_listMidPos,arrVert);

                m_listRightPos.Add(arrVert[93]);
                m_listRightPos.Add(arrVert[92]);

                BatchAddVert(138,145,m_listRightPos,arrVert);
                m_listRightPos.Add(arrVert[153]);
                m_listRightPos.Add(arrVert[206]);
                m_listRightPos.Add(arrVert[212]);
                m_listRightPos.Add(arrVert[219]);
                BatchAddVert(192,193,m_listRightPos,arrVert);
                BatchAddVert(1558,1597,m_listRightPos,arrVert);
                BatchAddVert(1603,1607,m_listRightPos,arrVert);

                // InitListPosData recreates the main lists, but these are created only when null,
                // so they are never reset here.
                if (m_otherLeftPos == null)
                {
                    m_otherLeftPos = new List<Vector3>();
                    m_otherMidPos = new List<Vector3>();
                    m_otherRightPos = new List<Vector3>();
                }

                // The second set reuses some of the main lists' first runs, then continues with
                // other vertices. Each of its three lists also comes to 61 points.
                BatchAddVert(44,53,m_otherLeftPos,arrVert);
                m_otherLeftPos.Add(arrVert[61]);
                m_otherLeftPos.Add(arrVert[175]);
                m_otherLeftPos.Add(arrVert[182]);
                m_otherLeftPos.Add(arrVert[188]);
                m_otherLeftPos.Add(arrVert[192]);
                m_otherLeftPos.Add(arrVert[197]);

                BatchAddVert(687,726,m_otherLeftPos,arrVert);
                BatchAddVert(732,736,m_otherLeftPos,arrVert);


                BatchAddVert(79, 83, m_otherMidPos, arrVert);
                BatchAddVert(169 ,170, m_otherMidPos, arrVert);

                m_otherMidPos.Add(arrVert[221]);
                m_otherMidPos.Add(arrVert[210]);
                m_otherMidPos.Add(arrVert[209]);
                m_otherMidPos.Add(arrVert[208]);
                BatchAddVert(211, 213, m_otherMidPos,arrVert);
                m_otherMidPos.Add(arrVert[201]);
                m_otherMidPos.Add(arrVert[200]);

                BatchAddVert(596,634,m_otherMidPos,arrVert);
                BatchAddVert(641,646,m_otherMidPos,arrVert);
            

                m_otherRightPos.Add(arrVert[93]);
                m_otherRightPos.Add(arrVert[92]);

                BatchAddVert(138, 145, m_otherRightPos, arrVert);
                BatchAddVert(153,159, m_otherRightPos,arrVert);

                BatchAddVert(506,542,m_otherRightPos,arrVert);
                BatchAddVert(550,556,m_otherRightPos,arrVert);
            }
            else { 
                // Alternative layout for the same name, built by direct indexing. Every one of the
                // six lists again gets 61 points.
                m_listLeftPos.Add(arrVert[11]);
                for (int i = 59; i <= 73; i++)
                {
                    m_listLeftPos.Add(arrVert[i]);
                }
                m_listLeftPos.Add(arrVert[284]);
                for (int i = 1112; i <= 1155; i++)
                {
                    m_listLeftPos.Add(arrVert[i]);
                }

                m_listMidPos.Add(arrVert[13]);
                for (int i = 89; i <= 92; i++)
                {
                    m_listMidPos.Add(arrVert[i]);
                }
                m_listMidPos.Add(arrVert[0]);
                m_listMidPos.Add(arrVert[1]);
                for (int i = 93; i <= 101; i++)
                {
                    m_listMidPos.Add(arrVert[i]);
                }
                m_listMidPos.Add(arrVert[286]);
                for (int i = 1200; i <= 1243; i++)
                {
                    m_listMidPos.Add(arrVert[i]);
                }

                m_listRightPos.Add(arrVert[152]);
                for (int i = 199; i <= 208; i++)
                {
                    m_listRightPos.Add(arrVert[i]);
                }
                m_listRightPos.Add(arrVert[224]);
                m_listRightPos.Add(arrVert[234]);
                m_listRightPos.Add(arrVert[238]);
                m_listRightPos.Add(arrVert[6]);
                m_listRightPos.Add(arrVert[105]);
                m_listRightPos.Add(arrVert[288]);
                for (int i = 1288; i <= 1331; i++)
                {
                    m_listRightPos.Add(arrVert[i]);
                }

                if (m_otherLeftPos == null)
                {
                    m_otherLeftPos = new List<Vector3>();
                    m_otherMidPos = new List<Vector3>();
                    m_otherRightPos = new List<Vector3>();
                }

                m_otherLeftPos.Add(arrVert[11]);
                for (int i = 59; i <= 68; i++)
                {
                    m_otherLeftPos.Add(arrVert[i]);
                }
                m_otherLeftPos.Add(arrVert[84]);
                m_otherLeftPos.Add(arrVert[98]);
                m_otherLeftPos.Add(arrVert[102]);
                m_otherLeftPos.Add(arrVert[6]);
                m_otherLeftPos.Add(arrVert[241]);
                m_otherLeftPos.Add(arrVert[299]);
                for (int i = 615; i <= 658; i++)
                {
                    m_otherLeftPos.Add(arrVert[i]);
                }

                m_otherMidPos.Add(arrVert[13]);
                for (int i = 89; i <= 92; i++)
                {
                    m_otherMidPos.Add(arrVert[i]);
                }
                m_otherMidPos.Add(arrVert[0]);
                m_otherMidPos.Add(arrVert[1]);
                for (int i = 229; i <= 237; i++)
                {
                    m_otherMidPos.Add(arrVert[i]);
                }
                m_otherMidPos.Add(arrVert[297]);
                for (int i = 527; i <= 570; i++)
                {
                    m_otherMidPos.Add(arrVert[i]);
                }

                m_otherRightPos.Add(arrVert[152]);
                for (int i = 199; i <= 213; i++)
                {
                    m_otherRightPos.Add(arrVert[i]);
                }
                m_otherRightPos.Add(arrVert[295]);
                for (int i = 439; i <= 482; i++)
                {
                    m_otherRightPos.Add(arrVert[i]);
                }
            }
        }
        else if (m_strPipeName.Equals("NewComponent10"))
        {
            if (isUnity4_7)
            {
                // Each list combines runs read forward, a single vertex and runs read backward.
                // Left, middle and right all come to 81 points.
                m_listLeftPos.Add(arrVert[1573]);
                BatchAddVert(283,317,m_listLeftPos,arrVert);
                BatchAddVert(323,327,m_listLeftPos,arrVert);
                m_listLeftPos.Add(arrVert[457]);

                BatchAddVert(811,808,m_listLeftPos,arrVert);
                BatchAddVert(738,772,m_listLeftPos,arrVert);


                BatchAddVert(199,233,m_listMidPos,arrVert);
                BatchAddVert(240,245,m_listMidPos,arrVert);
                m_listMidPos.Add(arrVert[459]);
              

                BatchAddVert(732,728,m_listMidPos,arrVert);
                BatchAddVert(660,693,m_listMidPos,arrVert);


                BatchAddVert(116,149,m_listRightPos,arrVert);
                BatchAddVert(157,163,m_listRightPos,arrVert);
                m_listRightPos.Add(arrVert[461]);


                BatchAddVert(653,648,m_listRightPos,arrVert);
                BatchAddVert(582,614,m_listRightPos,arrVert);
            }
            else 
            { 
                // Each list takes 40 vertices forward, then 39 backward, then one closing vertex,
                // for 80 points.
                for (int i = 131; i <= 170; i++)
                {
                    m_listRightPos.Add(arrVert[i]);
                }
                for (int i = 617; i >= 579; i--)
                {
                    m_listRightPos.Add(arrVert[i]);
                }
                m_listRightPos.Add(arrVert[454]);

                for (int i = 211; i <= 250; i++)
                {
                    m_listMidPos.Add(arrVert[i]);
                }
                for (int i = 695; i >= 657; i--)
                {
                    m_listMidPos.Add(arrVert[i]);
                }
                m_listMidPos.Add(arrVert[456]);

                for (int i = 291; i <= 330; i++)
                {
                    m_listLeftPos.Add(arrVert[i]);
                }
                for (int i = 773; i >= 735; i--)
                {
                    m_listLeftPos.Add(arrVert[i]);
                }
                m_listLeftPos.Add(arrVert[458]);
           }
        }
        else if (m_strPipeName.Equals("NewComponent1") || m_strPipeName.Equals("NewComponent8"))
        {
            if (isUnity4_7)
            {
                // Same indices and list assignment as the NewComponent7 branch.
                m_listLeftPos.Add(arrVert[893]);
                BatchAddVert(237, 309, m_listLeftPos, arrVert);
                BatchAddVert(317, 323, m_listLeftPos, arrVert);

                m_listMidPos.Add(arrVert[891]);
                BatchAddVert(400, 473, m_listMidPos, arrVert);
                BatchAddVert(480, 485, m_listMidPos, arrVert);

                m_listRightPos.Add(arrVert[889]);
                BatchAddVert(563, 637, m_listRightPos, arrVert);
                BatchAddVert(643, 647, m_listRightPos, arrVert);
            }
            else
            {
                // Index 650 is the highest read below, so at least 651 vertices are needed. With
                // fewer, the name is logged and the lists stay empty.
                if (iLength < 651)
                {
                    Debug.Log(m_strPipeName);
                    return;
                }
                // One pass over 251..650 routes each index by range: 251..330 to left, 411..490 to
                // middle, 571..650 to right. Indices between those ranges are skipped. The result
                // is the same split as the NewComponent7 layout.
                for (int i = 251; i < 651; i++)
                {
                    if (i >= 251 && i < 331)
                    {
                        m_listLeftPos.Add(arrVert[i]);
                    }
                    else if (i >= 411 && i < 491)
                    {
                        m_listMidPos.Add(arrVert[i]);
                    }
                    else if (i >= 571 && i < 651)
                    {
                        m_listRightPos.Add(arrVert[i]);
                    }
                }
            }
        }
        else if (m_strPipeName.Equals("NewComponent17") || m_strPipeName.Equals("NewComponent20"))
        {
            if (isUnity4_7)
            {
                // The NewComponent18/19 runs with left and right swapped, still read backwards.
                BatchAddVert(647, 643, m_listLeftPos, arrVert);
                BatchAddVert(637, 562, m_listLeftPos, arrVert);

                BatchAddVert(485, 480, m_listMidPos, arrVert);
                BatchAddVert(473, 399, m_listMidPos, arrVert);

                BatchAddVert(323, 317, m_listRightPos, arrVert);
                BatchAddVert(309, 236, m_listRightPos, arrVert);
            }
            else { 
               
                // The NewComponent18/19 layout with left and right swapped: each list has 79
                // vertices walked down plus one closing vertex.
                for (int i = 649; i >= 571; i--)
                {
                    m_listLeftPos.Add(arrVert[i]);
                }
                m_listLeftPos.Add(arrVert[7]);

                for (int i = 489; i >= 411; i--)
                {
                    m_listMidPos.Add(arrVert[i]);
                }
                m_listMidPos.Add(arrVert[5]);

                for (int i = 329; i >= 251; i--)
                {
                    m_listRightPos.Add(arrVert[i]);
                }
                m_listRightPos.Add(arrVert[3]);
            }
        }
        else if (m_strPipeName.Equals("NewComponent11") || m_strPipeName.Equals("NewComponent13"))
        {
            if (isUnity4_7)
            {
                // Each list is framed by one vertex before and one after its two runs. Left gets
                // 1+36+5+1, middle 1+35+6+1 and right 1+34+7+1, so each holds 43 points.
                m_listLeftPos.Add(arrVert[449]);
                BatchAddVert(282,317,m_listLeftPos,arrVert);
                BatchAddVert(323,327,m_listLeftPos,arrVert);
                m_listLeftPos.Add(arrVert[464]);


                m_listMidPos.Add(arrVert[451]);
                BatchAddVert(199,233,m_listMidPos,arrVert);
                BatchAddVert(240,245,m_listMidPos,arrVert);
                m_listMidPos.Add(arrVert[466]);

                m_listRightPos.Add(arrVert[453]);
                BatchAddVert(116, 149, m_listRightPos, arrVert);
                BatchAddVert(157, 163, m_listRightPos, arrVert);
                m_listRightPos.Add(arrVert[468]);
            }
            else
            { 
                // One vertex, a 40-vertex run, then one more vertex: 42 points per list.
                m_listRightPos.Add(arrVert[3]);
                for (int i = 131; i <= 170; i++)
                {
                    m_listRightPos.Add(arrVert[i]);
                }
                m_listRightPos.Add(arrVert[633]);

                m_listMidPos.Add(arrVert[5]);
                for (int i = 211; i <= 250; i++)
                {
                    m_listMidPos.Add(arrVert[i]);
                }
                m_listMidPos.Add(arrVert[635]);

                m_listLeftPos.Add(arrVert[7]);
                for (int i = 291; i <= 330; i++)
                {
                    m_listLeftPos.Add(arrVert[i]);
                }
                m_listLeftPos.Add(arrVert[637]);
            }
        }
        else if (m_strPipeName.Equals("NewComponent12") || m_strPipeName.Equals("NewComponent14"))
        {
            if (isUnity4_7)
            {
                // Mirror of the NewComponent11/13 branch: the same indices with the left and right
                // lists swapped.
                m_listRightPos.Add(arrVert[449]);
                BatchAddVert(282,317,m_listRightPos,arrVert);
                BatchAddVert(323,327,m_listRightPos,arrVert);
                m_listRightPos.Add(arrVert[464]);


                m_listMidPos.Add(arrVert[451]);
                BatchAddVert(199,233,m_listMidPos,arrVert);
                BatchAddVert(240,245,m_listMidPos,arrVert);
                m_listMidPos.Add(arrVert[466]);

                m_listLeftPos.Add(arrVert[453]);
                BatchAddVert(116, 149, m_listLeftPos, arrVert);
                BatchAddVert(157, 163, m_listLeftPos, arrVert);
                m_listLeftPos.Add(arrVert[468]);
            }
            else
            { 
                // Same swap of left and right relative to the NewComponent11/13 layout.
                m_listLeftPos.Add(arrVert[3]);
                for (int i = 131; i <= 170; i++)
                {
                    m_listLeftPos.Add(arrVert[i]);
                }
                m_listLeftPos.Add(arrVert[633]);
                
                
                m_listMidPos.Add(arrVert[5]);
                for (int i = 211; i <= 250; i++)
                {
                    m_listMidPos.Add(arrVert[i]);
                }
                m_listMidPos.Add(arrVert[635]);

                m_listRightPos.Add(arrVert[7]);
                for (int i = 291; i <= 330; i++)
                {
                    m_listRightPos.Add(arrVert[i]);
                }
                m_listRightPos.Add(arrVert[637]);
            }
        }
        else if (m_strPipeName.Equals("NewComponent15"))
        {
            if (isUnity4_7)
            {
                // Reads forward exactly the runs that the NewComponent17/20 branch reads
                // backwards, so each list holds the same 81 points in reverse order.
                BatchAddVert(562, 637, m_listLeftPos, arrVert);
                BatchAddVert(643, 647, m_listLeftPos, arrVert);

                BatchAddVert(399, 473, m_listMidPos, arrVert);
                BatchAddVert(480, 485, m_listMidPos, arrVert);

                BatchAddVert(236, 309, m_listRightPos, arrVert);
                BatchAddVert(317, 323, m_listRightPos, arrVert);
            }
            else { 
              
                // 80 vertices per list, with the left list taking the highest range.
                for (int i = 571; i <= 650; i++)
                {
                    m_listLeftPos.Add(arrVert[i]);
                }
                for (int i = 411; i <= 490; i++)
                {
                    m_listMidPos.Add(arrVert[i]);
                }
                for (int i = 251; i <= 330; i++)
                {
                    m_listRightPos.Add(arrVert[i]);
                }
                
            }
        }
        else if (m_strPipeName.Equals("NewComponent21"))
        {
            if (isUnity4_7)
            {
                // Produces exactly the lists of the NewComponent18/19 branch, in both layouts.
                BatchAddVert(647, 643, m_listRightPos, arrVert);
                BatchAddVert(637, 562, m_listRightPos, arrVert);

                BatchAddVert(485, 480, m_listMidPos, arrVert);
                BatchAddVert(473, 399, m_listMidPos, arrVert);

                BatchAddVert(323, 317, m_listLeftPos, arrVert);
                BatchAddVert(309, 236, m_listLeftPos, arrVert);
            }
            else { 
                for (int i = 649; i >= 571; i--)
                {
                    m_listRightPos.Add(arrVert[i]);
                }
                m_listRightPos.Add(arrVert[7]);

                for (int i = 489; i >= 411; i--)
                {
                    m_listMidPos.Add(arrVert[i]);
                }
                m_listMidPos.Add(arrVert[5]);

                for (int i = 329; i >= 251; i--)
                {
                    m_listLeftPos.Add(arrVert[i]);
                }
                m_listLeftPos.Add(arrVert[3]);
            }
        }
        else if (m_strPipeName.Equals("NewComponent16") || m_strPipeName.Equals("NewComponent23") || m_strPipeName.Equals("NewComponent24"))
        {
            if (isUnity4_7)
            {
                // Straight sampling as in NewComponent0, except that the loop ends at vertex 14's
                // z.
                Vector3 _leftVector = arrVert[7];
                float _zOffset = 3.98f;
                _leftVector.z -= _zOffset;
                while (_leftVector.z > arrVert[14].z)
                {

                    m_listLeftPos.Add(_leftVector);
                    m_listMidPos.Add(new Vector3(arrVert[11].x, arrVert[11].y, _leftVector.z));
                    m_listRightPos.Add(new Vector3(arrVert[15].x, arrVert[15].y, _leftVector.z));

                    _leftVector.z -= _zOffset;
                }

                // After the loop, _leftVector holds the first z that failed the test, while its x
                // and y are still the start vertex's. One extra cross-section is added at the
                // fixed _curveCenter, with left and right raised by _dis, the vertical gap between
                // the middle vertex and the left point. If the middle y is 2 and the left y is 5,
                // then _dis is 3: left and right sit at y -12 and the middle at -15.
                if (m_strPipeName.Equals("NewComponent23"))
                {
                    Vector3 _curveCenter = new Vector3(0f, -15f, -161f);
                    float _dis = Mathf.Abs(arrVert[11].y - _leftVector.y);
                    m_listLeftPos.Add(new Vector3(_leftVector.x, _curveCenter.y + _dis, _curveCenter.z));
                    m_listMidPos.Add(new Vector3(arrVert[11].x, _curveCenter.y, _curveCenter.z));
                    m_listRightPos.Add(new Vector3(arrVert[15].x, _curveCenter.y + _dis, _curveCenter.z));
                }
            }
            else { 
                Vector3 _leftVector = arrVert[3];
                float _zOffset = 3.98f;
                _leftVector.z -= _zOffset;
                while (_leftVector.z > arrVert[14].z)
                {
                    m_listLeftPos.Add(_leftVector);
                    m_listMidPos.Add(new Vector3(arrVert[5].x, arrVert[5].y, _leftVector.z));
                    m_listRightPos.Add(new Vector3(arrVert[7].x, arrVert[7].y, _leftVector.z));
                    _leftVector.z -= _zOffset;
                }

                // Same extra cross-section, using this layout's middle vertex 5 for the gap and
                // the middle x.
                if (m_strPipeName.Equals("NewComponent23"))
                {
                    Vector3 _curveCenter = new Vector3(0f, -15f, -161f);
                    float _dis = Mathf.Abs(arrVert[5].y - _leftVector.y);
                    m_listLeftPos.Add(new Vector3(_leftVector.x, _curveCenter.y + _dis, _curveCenter.z));
                    m_listMidPos.Add(new Vector3(arrVert[5].x, _curveCenter.y, _curveCenter.z));
                    m_listRightPos.Add(new Vector3(arrVert[7].x, _curveCenter.y + _dis, _curveCenter.z));
                }
                
            }
        }
        else if (m_strPipeName.Equals("NewComponent22"))
        {
            if (isUnity4_7)
            {
                // All eleven points share vertex 21's y, and z is counted up from vertex 21's z.
                float _y = arrVert[21].y;
                float _z = arrVert[21].z;


                // Builds 11 points, _zTemp = start z + i * 32.6 for every i, so the
                // track runs on along the curve. For i from 0 to 5, x = 0, 10, …, 50; for i from 6
                // to 10, x = 40 down to 0.
                for (int i = 0; i < 11;i++ )
                {
                    float _x = 0;
                    float _zTemp = _z;
                    if (i <= 5)
                    {
                        _x = i * 10;
                        _zTemp = _z + i * 32.6f;
                    }
                    else
                    {
                        _x = 100 - i * 10;
                        _zTemp = _z + i * 32.6f;
                    }

                    Vector3 _vec = new Vector3(_x, _y, _zTemp);
 

                    // Left and right keep the x of vertices 11 and 19 and follow the middle
                    // point's y and z. For example, i = 7 gives a middle x of 30 and z = start z +
                    // 228.2.
                    m_listLeftPos.Add(new Vector3(arrVert[11].x, _vec.y, _vec.z));
                    m_listMidPos.Add(_vec);
                    m_listRightPos.Add(new Vector3(arrVert[19].x, _vec.y, _vec.z));
                }
            }
            else {
                // The same eleven points, with y and z taken from vertex 8 and the left and right
                // x from vertices 6 and 4.
                float _y = arrVert[8].y;
                float _z = arrVert[8].z;


                for (int i = 0; i < 11; i++)
                {
                    float _x = 0;
                    float _zTemp = _z;
                    if (i <= 5)
                    {
                        _x = i * 10;
                        _zTemp = _z + i * 32.6f;
                    }
                    else
                    {
                        _x = 100 - i * 10;
                        _zTemp = _z + i * 32.6f;
                    }

                    Vector3 _vec = new Vector3(_x, _y, _zTemp);


                    m_listLeftPos.Add(new Vector3(arrVert[6].x, _vec.y, _vec.z));
                    m_listMidPos.Add(_vec);
                    m_listRightPos.Add(new Vector3(arrVert[4].x, _vec.y, _vec.z));
                }
            }
        }

    }

    /// <summary>
    /// Appends arrVert[begin..end] inclusive, walking down when begin &gt; end, so (647, 643) adds
    /// 647, 646, 645, 644, 643. If either index is past the array end, it logs an error and adds
    /// nothing, so the list comes out shorter rather than partly filled.
    /// </summary>
    private void BatchAddVert(int begin, int end, List<Vector3> list, Vector3[] arrVert)
    {
        if (arrVert.Length <= begin || arrVert.Length <= end)
        {
            Debug.LogError("invalid params  begin" + begin + " end " + end + "  length  " + arrVert.Length);
            return;
        }
        if (begin <= end)
        {
            for (int i = begin; i <= end; i++)
            {
                list.Add(arrVert[i]);
            }
        }
        else
        {
            for (int i = begin; i >= end; i--)
            {
                list.Add(arrVert[i]);
            }
        }
    }
        
    /// <summary>
    /// Declared with new, so it hides the base method rather than overriding it; a call through a
    /// CPropFactory reference reaches the base method directly. This version only forwards.
    /// </summary>
    public new void Push(GameObject part)
    {
        base.Push(part);
    }

    /// <summary>
    /// Because it hides the base Pop, the point setup below runs only when called through a Pipe
    /// reference. It takes a part from the base and uses the child named after the pipe, or else
    /// the part itself, as the model. It builds the point lists from that model on first use, then
    /// finds the model's ComponentData and initialises it with the lists.
    /// </summary>
    public new GameObject Pop()
    {
        	GameObject _part = base.Pop();

            // Parts from the "Pipe/ComponentStartPoint" path, which has an empty name, are
            // returned unchanged, even when null.
            if (m_strPipeName.Equals(string.Empty))
            {
                return _part;
            }

            if (_part == null)
            {
                Debug.Log("pipe is null");
                return null;
            }


            // Falls back to the part itself when no child has the pipe's name, so the mesh and
            // ComponentData searches start from there.
            Transform _transform = _part.transform.FindChild(m_strPipeName);
            if (_transform == null)
            {
                _transform = _part.transform;
            }
            GameObject _objModel = _transform.gameObject;

            if (_objModel == null)
            {
                Debug.Log(m_strPipeName + "  " + m_strClonePath);
            }
        
            // The lists come from the first part that reaches this point and are reused for every
            // later part of this Pipe; later parts' meshes are never read.
            if (m_listLeftPos == null)
            {
                InitListPosData(_objModel);
            }

            ComponentData _data = _objModel.GetComponent<ComponentData>();
            // Looks for ComponentData on the model, then on its child named after the pipe, then
            // on a child named like the model itself. If none has it, the part is returned without
            // point setup.
            if (_data == null)
            {
                Transform _transformTemp = _objModel.transform.FindChild(m_strPipeName);
                if (_transformTemp == null)
                {
                    _transformTemp = _objModel.transform.FindChild(_objModel.transform.name);
                }
                _data = _transformTemp == null ? null : _transformTemp.gameObject.GetComponent<ComponentData>();

                if (_data == null)
                {
                    Debug.Log(m_strPipeName + " don't find");
                }
            }
            if (_data != null)
            {
                if (m_listMidPos == null)
                {
                    Debug.Log(m_strPipeName + " list don't init");
                }
                // The same list objects are passed to every part's ComponentData. ResetPos runs
                // only after both sets have been handed over.
                _data.InitPipe(m_listLeftPos, m_listMidPos, m_listRightPos);
                if (m_otherLeftPos != null)
                {
                    _data.InitOtherPos(m_otherLeftPos, m_otherMidPos, m_otherRightPos);
                }
                _data.ResetPos();
            }
        return _part;
    }

    /// <summary>
    /// Hides the base Clear in the same way as Push and only forwards to it.
    /// </summary>
    public new void Clear()
    {
        base.Clear();
    }

    /// <summary>
    /// Returns true as written; InitListFromVert reads it once per build to pick the index layout
    /// in every branch.
    /// </summary>
    public static bool IsUnity4_7()
    {
        return true;
    }
}
