/*
 * Places small cubes in the scene either on every vertex of this object's mesh or on points picked
 * from those vertices. Start reads the shared mesh on this GameObject. When PrintValidPoint is
 * set, it asks InitListFromVert to fill left, mid and right point lists for the case matching this
 * GameObject's name, then drops one named cube on each listed point. InitListFromVert picks fixed
 * vertex indices or generated points for each name and for the bool from Pipe.IsUnity4_7, mostly
 * through BatchAddVert, which copies an inclusive index run in either direction. The six list
 * fields are the only shared state: InitListFromVert fills them in mesh local space and Start
 * reads them straight after, turning each point into a world position.
 */
using UnityEngine;
using System.Collections.Generic;


//用于重计算顶点数据的临时脚本
public class TestPipeData : MonoBehaviour {

    /// <summary>
    /// When false, Start marks every vertex of the mesh; when true, it marks only the points
    /// InitListFromVert collects for this object's name.
    /// </summary>
    public bool PrintValidPoint = true;     //是否打印可用在闪光计算的点


	// Use this for initialization
	void Start () {

        // The MeshFilter must sit on this same GameObject; reading sharedMesh rather than mesh
        // keeps Unity from creating a per-object mesh instance.
        MeshFilter meshFilter = gameObject.GetComponent<MeshFilter>();
        Mesh targetMesh = meshFilter.sharedMesh;
        // Vertex positions are in the mesh's local space; every cube position below goes through
        // TransformPoint to become a world position.
        Vector3[] arrVert = targetMesh.vertices;

       

        if (!PrintValidPoint)
        {
            // One cube per vertex, named "cube " plus its array index, so each cube name maps back
            // to an index in arrVert.
            for (int i = 0; i < arrVert.Length; i++)
            {
                // Each CreatePrimitive cube comes with a collider and a renderer, and nothing here
                // removes them.
                GameObject cube = GameObject.CreatePrimitive(PrimitiveType.Cube);
                cube.name = "cube " + i;
                // Parent is set before position, but position is in world space, so the cube does
                // not move. localScale 0.2 is relative to this object, so the cube's world size
                // follows this object's scale.
                cube.transform.parent = transform;
                cube.transform.position = transform.TransformPoint(arrVert[i]);
                cube.transform.localScale = Vector3.one * 0.2f;

            }
        }
        else
        {
            // The case is chosen by an exact match on this GameObject's name. A name that matches
            // no case leaves all lists empty, so the log prints three zeros and no cubes are made.
            InitListFromVert(arrVert,transform.name);
            // Prints the three main counts before any cube is built; in every case they come out
            // equal unless BatchAddVert dropped a run.
            Debug.Log(m_listLeftPos.Count + "  " + m_listMidPos.Count + "  " + m_listRightPos.Count);
            for (int i = 0; i < m_listLeftPos.Count; i++)
            {
                // meshFilter.transform is this same transform, since the MeshFilter came from this
                // GameObject. Cube names carry a list prefix and the point's index within that
                // list.
                CreateTmpCube("left_" + i, this.transform, meshFilter.transform.TransformPoint(m_listLeftPos[i]));
            }
             for (int i = 0; i < m_listMidPos.Count; i++)
            {
                 CreateTmpCube("mid_" + i, this.transform, meshFilter.transform.TransformPoint(m_listMidPos[i]));
            }
             for (int i = 0; i < m_listRightPos.Count; i++)
            {
                 CreateTmpCube("right_" + i, this.transform, meshFilter.transform.TransformPoint(m_listRightPos[i]));
            }

              // The other lists start empty at declaration and only the NewComponent9 case adds to
              // them, so for every other name these three loops create nothing.
              for (int i = 0; i < m_otherLeftPos.Count; i++)
            {
                CreateTmpCube("otherleft_" + i, this.transform, meshFilter.transform.TransformPoint(m_otherLeftPos[i]));
            }
             for (int i = 0; i < m_otherMidPos.Count; i++)
            {
                 CreateTmpCube("othermid_" + i, this.transform, meshFilter.transform.TransformPoint(m_otherMidPos[i]));
            }
             for (int i = 0; i < m_otherRightPos.Count; i++)
            {
                 CreateTmpCube("otherright_" + i, this.transform, meshFilter.transform.TransformPoint(m_otherRightPos[i]));
            }
        }

	}

    /// <summary>
    /// Builds one marker cube at world position pos under trsParent with local scale 0.2, the same
    /// steps as the per-vertex loop in Start.
    /// </summary>
    private void CreateTmpCube(string name, Transform trsParent, Vector3 pos)
    {
        GameObject cube = GameObject.CreatePrimitive(PrimitiveType.Cube);
        cube.name = name;
        cube.transform.parent = trsParent;
        cube.transform.position = pos;
        cube.transform.localScale = Vector3.one * 0.2f;
    }


    /// <summary>
    /// 按已知的点定义边
    /// </summary>
    /// <param name="m_strPipeName">pipe名</param>
    private void InitListFromVert(Vector3[] arrVert,string m_strPipeName)
    {      
        // Each name has two layouts of indices and reference vertices, and this bool picks which
        // one the case reads. The method only appends and never clears the lists, so a second call
        // on the same component would add every point again. The mesh must also hold at least as
        // many vertices as the highest index a case reads.
        bool isUnity4_7 = Pipe.IsUnity4_7();
        // Only the NewComponent1 and NewComponent8 case reads this length, to return before
        // indexing up to 650.
        int nVertLength = arrVert.Length;
        //种植区
        if (m_strPipeName.Equals("NewComponent0"))
        {
            if (isUnity4_7)
            {
                // Samples points instead of reading them. curPos starts at vertex 7 and moves down
                // z in steps of 3.98 while it stays strictly above vertex 6's z. Mid and right
                // copy the x and y of vertices 11 and 15 at the same z. The start point is never
                // added because z drops before the first test. Example: start z 20 and end z 10
                // give z 16.02 and 12.04; 8.06 then fails, so each list gets two points.
                Vector3 curPos = arrVert[7];          //[7][11][15]
                float step = 3.98f;
                curPos.z -= step;
                while(curPos.z > arrVert[6].z)
                {
                    m_listLeftPos.Add(curPos);
                    m_listMidPos.Add(new Vector3(arrVert[11].x, arrVert[11].y, curPos.z));
                    m_listRightPos.Add(new Vector3(arrVert[15].x, arrVert[15].y, curPos.z));
                    curPos.z -= step;
                }
            }
            else
            {               //[3][5][7]
                // Same sampling as the other layout, but it starts from vertex 3, takes mid and
                // right from vertices 5 and 7, and stops at vertex 18's z.
                Vector3 curPos = arrVert[3];
                float step = 3.98f;
                curPos.z -= step;
                while(curPos.z > arrVert[18].z)
                {
                    m_listLeftPos.Add(curPos);
                    m_listMidPos.Add(new Vector3(arrVert[5].x, arrVert[5].y, curPos.z));
                    m_listRightPos.Add(new Vector3(arrVert[7].x, arrVert[7].y, curPos.z));
                    curPos.z -= step;
                }
            }
            // The three lists grow together inside the loop, so the left count printed here is
            // also the mid and right count.
            Debug.Log("NewComponent0__" + m_listLeftPos.Count);
        }
        //essentialwater0 - 2
        else if (m_strPipeName.Equals("NewComponent2") || m_strPipeName.Equals("NewComponent3") || m_strPipeName.Equals("NewComponent4"))
        {
            // One lone vertex followed by two runs per side, giving 81 points in each list. Left
            // is 1 + 75 (563 to 637) + 5 (643 to 647), mid is 1 + 74 + 6, and right is 1 + 73 + 7,
            // so all three lists have the same length.
            if (isUnity4_7)
            {
                //left
                m_listLeftPos.Add(arrVert[889]);
                BatchAddVert(563, 637, m_listLeftPos, arrVert);
                BatchAddVert(643, 647, m_listLeftPos, arrVert);

                //mid
                m_listMidPos.Add(arrVert[891]);
                BatchAddVert(400, 473, m_listMidPos, arrVert);
                BatchAddVert(480, 485, m_listMidPos, arrVert);

                //right
                m_listRightPos.Add(arrVert[893]);
                BatchAddVert(237, 309, m_listRightPos, arrVert);
                BatchAddVert(317, 323, m_listRightPos, arrVert);
            }
            else
            {
                //right
                for (int i = 251; i <= 330; i++)
                {
                    // Plain inclusive loops of 80 vertices each: right 251 to 330, mid 411 to 490,
                    // left 571 to 650.
                    m_listRightPos.Add(arrVert[i]);
                }
                //mid
                for (int i = 411; i <= 490; i++)
                {
                    m_listMidPos.Add(arrVert[i]);
                }
                //left
                for (int i = 571; i <= 650; i++)
                {
                    m_listLeftPos.Add(arrVert[i]);
                }
            }
        }
        //essentialwater7 - 反向
        else if (m_strPipeName.Equals("NewComponent7"))
        {
            // Same indices as the NewComponent2 to 4 case in both layouts, with the left and right
            // lists swapped.
            if (isUnity4_7)
            {
                //left
               m_listLeftPos.Add(arrVert[893]);
                BatchAddVert(237, 309, m_listLeftPos, arrVert);
                BatchAddVert(317, 323, m_listLeftPos, arrVert);

                //mid
                m_listMidPos.Add(arrVert[891]);
                BatchAddVert(400, 473, m_listMidPos, arrVert);
                BatchAddVert(480, 485, m_listMidPos, arrVert);

                //right
                m_listRightPos.Add(arrVert[889]);
                BatchAddVert(563, 637, m_listRightPos, arrVert);
                BatchAddVert(643, 647, m_listRightPos, arrVert);
            }
            else
            {
                //left
                for (int i = 251; i <= 330; i++)
                {
                    m_listLeftPos.Add(arrVert[i]);
                }
                //mid
                for (int i = 411; i <= 490; i++)
                {
                    m_listMidPos.Add(arrVert[i]);
                }
                //right
                for (int i = 571; i <= 650; i++)
                {
                    m_listRightPos.Add(arrVert[i]);
                }
            }
        }
        else if (m_strPipeName.Equals("NewComponent18") || m_strPipeName.Equals("NewComponent19"))
        {
            // Descending BatchAddVert calls walk each run backwards, highest index first. Left
            // gets 7 + 74, mid 6 + 75 and right 5 + 76, so each list has 81 points. The other
            // layout walks 79 vertices down per list and then adds one closing vertex, giving 80
            // per list.
            if (isUnity4_7)
            {
                BatchAddVert(647, 643, m_listRightPos, arrVert);
                BatchAddVert(637, 562, m_listRightPos, arrVert);

                BatchAddVert(485, 480, m_listMidPos, arrVert);
                BatchAddVert(473, 399, m_listMidPos, arrVert);

                BatchAddVert(323, 317, m_listLeftPos, arrVert);
                BatchAddVert(309, 236, m_listLeftPos, arrVert);
            }
            else
            {
                //left
                for (int i = 329; i >= 251; i--)
                {
                    m_listLeftPos.Add(arrVert[i]);
                }
                // Vertex 3 closes the left list after its descending run; mid and right close the
                // same way on vertices 5 and 7.
                m_listLeftPos.Add(arrVert[3]);
                //mid
                for (int i = 489; i >= 411; i--)
                {
                    m_listMidPos.Add(arrVert[i]);
                }
                m_listMidPos.Add(arrVert[5]);
                //right
                for (int i = 649; i >= 571; i--)
                {
                    m_listRightPos.Add(arrVert[i]);
                }
                m_listRightPos.Add(arrVert[7]);
            }
        }
        //essentialwater5
        else if (m_strPipeName.Equals("NewComponent5"))
        {
            // Same shape as NewComponent2 to 4 but with shifted runs and lone vertex 893 on the
            // left. Left is 1 + 75 + 5, mid 1 + 74 + 6 and right 1 + 73 + 7, 81 each. The other
            // layout takes 80-vertex runs starting at 560, 400 and 240.
            if (isUnity4_7)
            {
                //left
                m_listLeftPos.Add(arrVert[893]);
                BatchAddVert(555, 629, m_listLeftPos, arrVert);
                BatchAddVert(635, 639, m_listLeftPos, arrVert);

                //mid
                m_listMidPos.Add(arrVert[891]);
                BatchAddVert(394, 467, m_listMidPos, arrVert);
                BatchAddVert(474, 479, m_listMidPos, arrVert);

                //right
                m_listRightPos.Add(arrVert[889]);
                BatchAddVert(233, 305, m_listRightPos, arrVert);
                BatchAddVert(313, 319, m_listRightPos, arrVert);
            }
            else
            {
                //left
                for (int i = 560; i <= 639; i++)
                {
                    m_listLeftPos.Add(arrVert[i]);
                }
                //mid
                for (int i = 400; i <= 479; i++)
                {
                    m_listMidPos.Add(arrVert[i]);
                }
                //right
                for (int i = 240; i <= 319; i++)
                {
                    m_listRightPos.Add(arrVert[i]);
                }
            }
        }
        //essentialwater6
        else if (m_strPipeName.Equals("NewComponent6"))
        {
            // Identical to the NewComponent0 sampling in both layouts, without the count log.
            if (isUnity4_7)
            {
                Vector3 curPos = arrVert[7];                      //[7][11][15]
                float step = 3.98f;
                curPos.z -= step;
                while(curPos.z > arrVert[6].z)
                {
                    m_listLeftPos.Add(curPos);
                    m_listMidPos.Add(new Vector3(arrVert[11].x, arrVert[11].y, curPos.z));
                    m_listRightPos.Add(new Vector3(arrVert[15].x, arrVert[15].y, curPos.z));
                    curPos.z -= step;
                }
            }
            else
            {                                               //[3][5][7]
                Vector3 curPos = arrVert[3];
                float step = 3.98f;
                curPos.z -= step;
                while(curPos.z > arrVert[18].z)
                {
                    m_listLeftPos.Add(curPos);
                    m_listMidPos.Add(new Vector3(arrVert[5].x, arrVert[5].y, curPos.z));
                    m_listRightPos.Add(new Vector3(arrVert[7].x, arrVert[7].y, curPos.z));
                    curPos.z -= step;
                }
            }
        }
        //graph = essentialgraph_grafo9(shortest)
        else if (m_strPipeName.Equals("NewComponent9"))
        {
            // Mixes runs and single vertices, and each of this case's six lists ends at 61 points.
            // Left is 10 + 7 + 37 + 7, mid is 5 + 6 + 5 + 39 + 6, and right is 2 + 8 + 4 + 2 + 40
            // + 5.
            if (isUnity4_7)
            {
              //left
              BatchAddVert(44, 53, m_listLeftPos, arrVert);
              BatchAddVert(61, 67, m_listLeftPos, arrVert);
              BatchAddVert(1377, 1413, m_listLeftPos, arrVert);
              BatchAddVert(1421, 1427, m_listLeftPos, arrVert);

              //mid
              BatchAddVert(79, 83, m_listMidPos, arrVert);
              BatchAddVert(169, 174, m_listMidPos, arrVert);
              BatchAddVert(181, 185, m_listMidPos, arrVert);
              BatchAddVert(1467, 1505, m_listMidPos, arrVert);
              BatchAddVert(1512, 1517, m_listMidPos, arrVert);

              //right
              m_listRightPos.Add(arrVert[93]);
              m_listRightPos.Add(arrVert[92]);
              BatchAddVert(138, 145, m_listRightPos, arrVert);
              m_listRightPos.Add(arrVert[153]);
              m_listRightPos.Add(arrVert[206]);
              m_listRightPos.Add(arrVert[212]);
              m_listRightPos.Add(arrVert[219]);
              BatchAddVert(192, 193, m_listRightPos, arrVert);
              BatchAddVert(1558, 1597, m_listRightPos, arrVert);
              BatchAddVert(1603, 1607, m_listRightPos, arrVert);

                // The other lists open on the same vertices as the main lists (44 to 53, 79 to 83,
                // then 93, 92 and 138 to 145) and then take different runs. Other left is 10 + 6 +
                // 40 + 5, other mid is 5 + 2 + 4 + 3 + 2 + 39 + 6, and other right is 2 + 8 + 7 +
                // 37 + 7, 61 each.
                if (m_otherLeftPos == null)
                {
                    m_otherLeftPos = new List<Vector3>();
                    m_otherMidPos = new List<Vector3>();
                    m_otherRightPos = new List<Vector3>();
                }
                //left
                BatchAddVert(44,53,m_otherLeftPos,arrVert);
                m_otherLeftPos.Add(arrVert[61]); 
                m_otherLeftPos.Add(arrVert[175]);
                m_otherLeftPos.Add(arrVert[182]);
                m_otherLeftPos.Add(arrVert[188]);
                m_otherLeftPos.Add(arrVert[192]);
                m_otherLeftPos.Add(arrVert[197]);
                BatchAddVert(687,726,m_otherLeftPos, arrVert);
                BatchAddVert(732, 736, m_otherLeftPos, arrVert);

                //mid
                BatchAddVert(79,83,m_otherMidPos, arrVert);
                BatchAddVert(169, 170, m_otherMidPos, arrVert);
                m_otherMidPos.Add(arrVert[221]);
                m_otherMidPos.Add(arrVert[210]);
                m_otherMidPos.Add(arrVert[209]);
                m_otherMidPos.Add(arrVert[208]);
                // Points are added in the order written, not index order: 221, 210, 209, 208, then
                // 211 to 213, then 201 and 200.
                BatchAddVert(211,213, m_otherMidPos, arrVert);
                m_otherMidPos.Add(arrVert[201]);
                m_otherMidPos.Add(arrVert[200]);
                BatchAddVert(596,634,m_otherMidPos, arrVert);
                BatchAddVert(641, 646, m_otherMidPos, arrVert);

                //right
                m_otherRightPos.Add(arrVert[93]);
                m_otherRightPos.Add(arrVert[92]);
                BatchAddVert(138,145,m_otherRightPos, arrVert);
                BatchAddVert(153,159, m_otherRightPos, arrVert);
                BatchAddVert(506,542,m_otherRightPos, arrVert);
                BatchAddVert(550, 556, m_otherRightPos, arrVert);

                Debug.Log("other left " + m_otherLeftPos.Count + " mid  " + m_otherMidPos.Count + "  right " + m_otherRightPos.Count);
            }
            else
            {
                // This layout also gives 61 points per list: left is 1 + 15 + 1 + 44, mid is 1 + 4
                // + 2 + 9 + 1 + 44, and right is 1 + 10 + 6 + 44.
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
                //otherleft
                if (m_otherLeftPos == null)
                {
                    m_otherLeftPos = new List<Vector3>();
                    m_otherMidPos = new List<Vector3>();
                    m_otherRightPos = new List<Vector3>();
                }
                // The other lists reach 61 each here too. Other left is 1 + 10 + 6 + 44, other mid
                // is 1 + 4 + 2 + 9 + 1 + 44, and other right is 1 + 15 + 1 + 44. Each opens on the
                // same vertex as its main list: 11, 13 or 152.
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

                //othermid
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

                //otherright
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
        //agua1
        else if (m_strPipeName.Equals("NewComponent10"))
        {
            // Each side chains a forward run, a single vertex, a short descending run and another
            // forward run, giving 81 points per list. Left opens with vertex 1573 and is 1 + 35 +
            // 5 + 1 + 4 + 35, mid is 35 + 6 + 1 + 5 + 34, and right is 34 + 7 + 1 + 6 + 33.
            if (isUnity4_7)
            {
                //left
                m_listLeftPos.Add(arrVert[1573]);
                BatchAddVert(283, 317, m_listLeftPos, arrVert);
                BatchAddVert(323, 327, m_listLeftPos, arrVert);

                m_listLeftPos.Add(arrVert[457]);

                // Because begin is above end, this adds 811, 810, 809 and 808 in that order.
                BatchAddVert(811, 808, m_listLeftPos, arrVert);
                BatchAddVert(738, 772, m_listLeftPos, arrVert);

                //mid
                BatchAddVert(199, 233, m_listMidPos, arrVert);
                BatchAddVert(240, 245, m_listMidPos, arrVert);

                m_listMidPos.Add(arrVert[459]);

                BatchAddVert(732, 728, m_listMidPos, arrVert);
                BatchAddVert(660, 693, m_listMidPos, arrVert);

                //right
                BatchAddVert(116, 149, m_listRightPos, arrVert);
                BatchAddVert(157, 163, m_listRightPos, arrVert);

                m_listRightPos.Add(arrVert[461]);

                BatchAddVert(653, 648, m_listRightPos, arrVert);
                BatchAddVert(582, 614, m_listRightPos, arrVert);
            }
            else
            {
                //right
                for (int i = 131; i <= 170; i++)
                {
                    // Other layout: 40 vertices forward, 39 walking backwards, then one closing
                    // vertex, 80 per list. Right here is 131 to 170, then 617 down to 579, then
                    // 454.
                    m_listRightPos.Add(arrVert[i]);
                }
                for (int i = 617; i >= 579; i--)
                {
                    m_listRightPos.Add(arrVert[i]);
                }
                m_listRightPos.Add(arrVert[454]);

                //mid
                for (int i = 211; i <= 250; i++)
                {
                    m_listMidPos.Add(arrVert[i]);
                }
                for (int i = 695; i >= 657; i--)
                {
                    m_listMidPos.Add(arrVert[i]);
                }
                m_listMidPos.Add(arrVert[456]);

                //left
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
        //agua2 - 3
        else if (m_strPipeName.Equals("NewComponent1") || m_strPipeName.Equals("NewComponent8"))
        {
            // This layout matches the NewComponent7 one exactly, with 893, 891 and 889 opening
            // left, mid and right.
            if (isUnity4_7)
            {
                //left
                m_listLeftPos.Add(arrVert[893]);
                BatchAddVert(237, 309, m_listLeftPos, arrVert);
                BatchAddVert(317, 323, m_listLeftPos, arrVert);

                //mid
                m_listMidPos.Add(arrVert[891]);
                BatchAddVert(400, 473, m_listMidPos, arrVert);
                BatchAddVert(480, 485, m_listMidPos, arrVert);

                //right
                m_listRightPos.Add(arrVert[889]);
                BatchAddVert(563, 637, m_listRightPos, arrVert);
                BatchAddVert(643, 647, m_listRightPos, arrVert);
            }
            else
            {
                // The highest index read below is 650, so a mesh with fewer than 651 vertices logs
                // its name and returns with the lists empty.
                if (nVertLength < 651)
                { Debug.Log(m_strPipeName); return; }
                // One pass over 251 to 650 routes each index by range: 251 to 330 to left, 411 to
                // 490 to mid, 571 to 650 to right. Indices 331 to 410 and 491 to 570 match no
                // branch and are skipped, so the result equals the three 80-vertex runs of the
                // NewComponent2 to 4 case.
                for (int i = 251; i < 651; i++)
                {
                    if (i >= 251 && i < 331)            //left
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
        //essentialwater17
        else if (m_strPipeName.Equals("NewComponent17") || m_strPipeName.Equals("NewComponent20"))
        {
            // Mirror of the NewComponent18 and 19 case with left and right swapped. It gives 81
            // per list here and 80 per list in the other layout, where left ends on vertex 7 and
            // right ends on vertex 3.
            if (isUnity4_7)
            {
                BatchAddVert(647, 643, m_listLeftPos, arrVert);
                BatchAddVert(637, 562, m_listLeftPos, arrVert);

                BatchAddVert(485, 480, m_listMidPos, arrVert);
                BatchAddVert(473, 399, m_listMidPos, arrVert);

                BatchAddVert(323, 317, m_listRightPos, arrVert);
                BatchAddVert(309, 236, m_listRightPos, arrVert);
            }
            else
            {
                //left
                for (int i = 649; i >= 571; i--)
                {
                    m_listLeftPos.Add(arrVert[i]);
                }
                m_listLeftPos.Add(arrVert[7]);
                //mid
                for (int i = 489; i >= 411; i--)
                {
                    m_listMidPos.Add(arrVert[i]);
                }
                m_listMidPos.Add(arrVert[5]);
                //right
                for (int i = 329; i >= 251; i--)
                {
                    m_listRightPos.Add(arrVert[i]);
                }
                m_listRightPos.Add(arrVert[3]);
            }
            Debug.Log("NewComponent17,20__" + m_listLeftPos.Count);
        }
        //agua 13 - 14 - 11 - 12
        else if (m_strPipeName.Equals("NewComponent11") || m_strPipeName.Equals("NewComponent13"))
        {
            // Each list brackets two runs between two single vertices. Left is 1 + 36 + 5 + 1, mid
            // is 1 + 35 + 6 + 1, and right is 1 + 34 + 7 + 1, 43 each. The other layout gives 1 +
            // 40 + 1, 42 each.
            if (isUnity4_7)
            {
                //left
                m_listLeftPos.Add(arrVert[449]);
                BatchAddVert(282, 317, m_listLeftPos, arrVert);
                BatchAddVert(323, 327, m_listLeftPos, arrVert);
                m_listLeftPos.Add(arrVert[464]);

                //mid
                m_listMidPos.Add(arrVert[451]);
                BatchAddVert(199, 233, m_listMidPos, arrVert);
                BatchAddVert(240, 245, m_listMidPos, arrVert);
                m_listMidPos.Add(arrVert[466]);

                //right
                m_listRightPos.Add(arrVert[453]);
                BatchAddVert(116, 149, m_listRightPos, arrVert);
                BatchAddVert(157, 163, m_listRightPos, arrVert);
                m_listRightPos.Add(arrVert[468]);
            }
            else
            {
                //right
                m_listRightPos.Add(arrVert[3]);
                for (int i = 131; i <= 170; i++)
                {
                    m_listRightPos.Add(arrVert[i]);
                }
                m_listRightPos.Add(arrVert[633]);

                //mid
                m_listMidPos.Add(arrVert[5]);
                for (int i = 211; i <= 250; i++)
                {
                    m_listMidPos.Add(arrVert[i]);
                }
                m_listMidPos.Add(arrVert[635]);

                //left
                m_listLeftPos.Add(arrVert[7]);
                for (int i = 291; i <= 330; i++)
                {
                    m_listLeftPos.Add(arrVert[i]);
                }
                m_listLeftPos.Add(arrVert[637]);
            }
            Debug.Log("NewComponent11,13__" + m_listLeftPos.Count);
        }
        //agua 13 - 14 - 11 - 12 正向
        else if (m_strPipeName.Equals("NewComponent12") || m_strPipeName.Equals("NewComponent14"))
        {
            // Same indices as NewComponent11 and 13 in both layouts, with left and right swapped.
            if (isUnity4_7)
            {
                //right
                m_listRightPos.Add(arrVert[449]);
                BatchAddVert(282, 317, m_listRightPos, arrVert);
                BatchAddVert(323, 327, m_listRightPos, arrVert);
                m_listRightPos.Add(arrVert[464]);

                //mid
                m_listMidPos.Add(arrVert[451]);
                BatchAddVert(199, 233, m_listMidPos, arrVert);
                BatchAddVert(240, 245, m_listMidPos, arrVert);
                m_listMidPos.Add(arrVert[466]);

                //left
                m_listLeftPos.Add(arrVert[453]);
                BatchAddVert(116, 149, m_listLeftPos, arrVert);
                BatchAddVert(157, 163, m_listLeftPos, arrVert);
                m_listLeftPos.Add(arrVert[468]);
            }
            else
            {
                //left
                m_listLeftPos.Add(arrVert[3]);
                for (int i = 131; i <= 170; i++)
                {
                    m_listLeftPos.Add(arrVert[i]);
                }
                m_listLeftPos.Add(arrVert[633]);

                //mid
                m_listMidPos.Add(arrVert[5]);
                for (int i = 211; i <= 250; i++)
                {
                    m_listMidPos.Add(arrVert[i]);
                }
                m_listMidPos.Add(arrVert[635]);

                //right
                m_listRightPos.Add(arrVert[7]);
                for (int i = 291; i <= 330; i++)
                {
                    m_listRightPos.Add(arrVert[i]);
                }
                m_listRightPos.Add(arrVert[637]);
            }
            Debug.Log("NewComponent12,14__" + m_listLeftPos.Count);
        }
        //essentialwater15
        else if (m_strPipeName.Equals("NewComponent15"))
        {
            // No lone vertices here: left is 76 + 5, mid 75 + 6 and right 74 + 7, 81 each. The
            // other layout uses the same 80-vertex runs as NewComponent2 to 4, with left 571 to
            // 650 and right 251 to 330.
            if (isUnity4_7)
            {
                BatchAddVert(562, 637, m_listLeftPos, arrVert);
                BatchAddVert(643, 647, m_listLeftPos, arrVert);

                BatchAddVert(399, 473, m_listMidPos, arrVert);
                BatchAddVert(480, 485, m_listMidPos, arrVert);

                BatchAddVert(236, 309, m_listRightPos, arrVert);
                BatchAddVert(317, 323, m_listRightPos, arrVert);
            }
            else
            {
                //left
                for (int i = 571; i <= 650; i++)
                {
                    m_listLeftPos.Add(arrVert[i]);
                }
                //mid
                for (int i = 411; i <= 490; i++)
                {
                    m_listMidPos.Add(arrVert[i]);
                }
                //right
                for (int i = 251; i <= 330; i++)
                {
                    m_listRightPos.Add(arrVert[i]);
                }
            }
            Debug.Log("NewComponent15__" + m_listLeftPos.Count);
        }
        //essentialwater21
        else if (m_strPipeName.Equals("NewComponent21"))
        {
            // Reads the same indices into the same lists as NewComponent18 and 19 in both layouts;
            // only the order of the blocks differs.
            if (isUnity4_7)
            {
                BatchAddVert(647, 643, m_listRightPos, arrVert);
                BatchAddVert(637, 562, m_listRightPos, arrVert);

                BatchAddVert(485, 480, m_listMidPos, arrVert);
                BatchAddVert(473, 399, m_listMidPos, arrVert);

                BatchAddVert(323, 317, m_listLeftPos, arrVert);
                BatchAddVert(309, 236, m_listLeftPos, arrVert);
            }
            else
            {
                //right
                for (int i = 649; i >= 571; i--)
                {
                    m_listRightPos.Add(arrVert[i]);
                }
                m_listRightPos.Add(arrVert[7]);
                //mid
                for (int i = 489; i >= 411; i--)
                {
                    m_listMidPos.Add(arrVert[i]);
                }
                m_listMidPos.Add(arrVert[5]);
                //left
                for (int i = 329; i >= 251; i--)
                {
                    m_listLeftPos.Add(arrVert[i]);
                }
                m_listLeftPos.Add(arrVert[3]);
            }
            Debug.Log("NewComponent21__" + m_listLeftPos.Count);
        }
        //essentialwater16
        else if (m_strPipeName.Equals("NewComponent16") || m_strPipeName.Equals("NewComponent23") || m_strPipeName.Equals("NewComponent24"))
        {
            if (isUnity4_7)
            {
                // Same sampling as NewComponent0, but in both layouts it stops at vertex 14's z
                // instead of vertex 6's or 18's.
                Vector3 curPos = arrVert[7];
                float step = 3.98f;
                curPos.z -= step;
                while (curPos.z > arrVert[14].z)                 //[7][11][15]
                {
                    m_listLeftPos.Add(curPos);
                    m_listMidPos.Add(new Vector3(arrVert[11].x, arrVert[11].y, curPos.z));
                    m_listRightPos.Add(new Vector3(arrVert[15].x, arrVert[15].y, curPos.z));
                    curPos.z -= step;
                }
                Debug.Log("NewComponent16__" + m_listLeftPos.Count);
                // After the loop, curPos holds the first z that failed the test, with x and y
                // still those of vertex 7.
                if (m_strPipeName.Equals("NewComponent23"))
                {
                    // NewComponent23 gets one more point per list at fixed y -15 and z -162 + 1 =
                    // -161. Mid takes vertex 11's x at y -15. Left keeps curPos.x and right takes
                    // vertex 15's x, and both are raised by deltaY, the height gap between vertex
                    // 11 and vertex 7. Example: vertex 11 at y 2 and vertex 7 at y 5 give deltaY
                    // 3, so left and right land at y -12.
                    Vector3 cenPos = new Vector3(0, -15, -162+1);
                    
                    float deltaY = Mathf.Abs(arrVert[11].y - curPos.y);
                    m_listLeftPos.Add(new Vector3(curPos.x,cenPos.y + deltaY,cenPos.z));
                    m_listMidPos.Add(new Vector3(arrVert[11].x,cenPos.y,cenPos.z));
                    m_listRightPos.Add(new Vector3(arrVert[15].x,cenPos.y + deltaY,cenPos.z));
                }
            }
            else
            {
                Vector3 curPos = arrVert[3];
                float step = 3.98f;
                curPos.z -= step;
                while (curPos.z > arrVert[14].z)                //[3][5][7]
                {
                    m_listLeftPos.Add(curPos);
                    m_listMidPos.Add(new Vector3(arrVert[5].x, arrVert[5].y, curPos.z));
                    m_listRightPos.Add(new Vector3(arrVert[7].x, arrVert[7].y, curPos.z));
                    curPos.z -= step;
                }

                if (m_strPipeName.Equals("NewComponent23"))
                {
                    // Same extra point as in the other layout, with vertex 5 as mid, vertex 7 as
                    // right, and curPos carrying vertex 3's x and y.
                    Vector3 cenPos = new Vector3(0, -15, -162 + 1);
                    float deltaY = Mathf.Abs(arrVert[5].y -curPos.y);
                    m_listLeftPos.Add(new Vector3(curPos.x, cenPos.y + deltaY, cenPos.z));
                    m_listMidPos.Add(new Vector3(arrVert[5].x, cenPos.y, cenPos.z));
                    m_listRightPos.Add(new Vector3(arrVert[7].x, cenPos.y + deltaY, cenPos.z));
                }
            }

        }
        //下游水管
        else if (m_strPipeName.Equals("NewComponent22"))
        {
            if (isUnity4_7)
            {
                // Builds points from scratch instead of reading runs. Only mid uses the computed
                // x; left and right take fixed x from vertices 11 and 19. Every point keeps vertex
                // 21's y.
                float fY = arrVert[21].y;
                float fStartZ = arrVert[21].z;

                // The count is fixed at 11 whatever the mesh holds, and z grows by 32.6 each step,
                // so the last point sits 326 beyond the start.
                for (int i = 0; i < 11; i++)
                {
                    float fX = 0;
                    float fZ = fStartZ;
                    // z is start z + i*32.6 for every i, as the game's Pipe reads it. For i from 0
                    // to 5, x is i*10, so i = 5 gives x 50 and z start+163. For i from 6 to 10, x
                    // is 100 - i*10 (40 down to 0), so i = 6 gives z start+195.6.
                    if (i <= 5)
                    {
                        fX = i * 10;
                        fZ = fStartZ + i * 32.6f;
                    }
                    else
                    {
                        fX = 100 - i * 10;
                        fZ = fStartZ + i * 32.6f;
                    }
                    Vector3 curTmpVec3 = new Vector3(fX, fY, fZ);

                    // Left and right share mid's y and z and differ from it only in x.
                    m_listLeftPos.Add(new Vector3(arrVert[11].x, curTmpVec3.y, curTmpVec3.z));
                    m_listMidPos.Add(curTmpVec3);
                    m_listRightPos.Add(new Vector3(arrVert[19].x, curTmpVec3.y, curTmpVec3.z));
                }
            }
            else
            {
                // Same 11-point build, starting y and z from vertex 8 and taking left and right x
                // from vertices 6 and 4.
                float fY = arrVert[8].y;
                float fStartZ = arrVert[8].z;

                for (int i = 0; i < 11; i++)
                {
                    float fX = 0;
                    float fZ = fStartZ;
                    if (i <= 5)
                    {
                        fX = i * 10;
                        fZ = fStartZ + i * 32.6f;
                    }
                    else
                    {
                        fX = 100 - i * 10;
                        fZ = fStartZ + i * 32.6f;
                    }
                    Vector3 curTmpVec3 = new Vector3(fX, fY, fZ);

                    m_listLeftPos.Add(new Vector3(arrVert[6].x, curTmpVec3.y, curTmpVec3.z));
                    m_listMidPos.Add(curTmpVec3);
                    m_listRightPos.Add(new Vector3(arrVert[4].x, curTmpVec3.y, curTmpVec3.z));
                }
            }
            Debug.Log("NewComponent22__" + m_listLeftPos.Count);
        }
    }


    /// <summary>
    /// 批量添加顶点
    /// </summary>
    private void BatchAddVert(int begin, int end, List<Vector3> list, Vector3[] arrVert)
    {
        // Only checks that both indices are below the array length. If either is not, it logs an
        // error and adds nothing, so the whole run is dropped rather than cut short.
        if (arrVert.Length <= begin || arrVert.Length <= end)
        {
            Debug.LogError("invalid params  begin" + begin + " end " + end + "  length  " + arrVert.Length);
            return;
        }
        // Both ends are inclusive and argument order sets the direction. (643, 647) adds five
        // vertices upward, (647, 643) adds the same five downward, and equal indices add one
        // vertex.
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
    #region 边



    /// <summary>
    /// Left, mid and right point lists in mesh local space. InitListFromVert appends to them and
    /// Start reads them to place cubes; every case adds the same number of points to all three
    /// unless BatchAddVert drops a run.
    /// </summary>
    protected List<Vector3> m_listLeftPos = new List<Vector3>();            //用于计算闪光的 左
    protected List<Vector3> m_listMidPos = new List<Vector3>();
    protected List<Vector3> m_listRightPos = new List<Vector3>();

    //下游水管  后3行处理
    protected List<Vector3> m_otherLeftPos = new List<Vector3>();     
    /// <summary>
    /// Second trio of lists, filled only by the NewComponent9 case and marked by Start with the
    /// "other" name prefixes.
    /// </summary>
    protected List<Vector3> m_otherMidPos = new List<Vector3>();
    protected List<Vector3> m_otherRightPos = new List<Vector3>();


    #endregion
}
