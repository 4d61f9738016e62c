/*
 * Places pooled decoration objects around pipes from a text table of per-pipe layouts, and returns
 * them to the pool when a pipe is recycled. Init must run first: it builds the pool and parses the
 * table into layouts keyed by pipe id. CreateElement maps an id to a layout, pops one object per
 * entry, positions it relative to the pipe and records the batch under the pipe's index.
 * RecoverElement pushes that batch back and forgets the index.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class DependPipeElem
{
    protected CScenePool m_oElemPool;
    /// <summary>
    /// Layouts parsed from the data file, keyed by pipe id, with entries in file order.
    /// </summary>
    protected Dictionary<int, List<DependPipeData>> m_dictElemData;
    /// <summary>
    /// Objects currently placed, keyed by pipe index, until RecoverElement releases them.
    /// </summary>
    protected Dictionary<int, List<Elem>> m_dictUsingElemData;
    protected Texture textureFarTree;
    /// <summary>
    /// Set only when a texture is supplied; it gates the texture swap in CreateElement.
    /// </summary>
    bool bChangeFarTreeTexture;
    GameObject objRootOfPipePartElem;

    public DependPipeElem(Texture textFarTree)
    {
        if (textFarTree != null)
        {
            textureFarTree = textFarTree;
            bChangeFarTreeTexture = true;
        }
        else
        {
            textureFarTree = null;
            bChangeFarTreeTexture = false;
        }

        objRootOfPipePartElem = new GameObject("RootOfPipePartElem");
    }

    public void Init(string fileName, string[] relicsName)
    {
        m_oElemPool = new CScenePool(relicsName);

        m_dictElemData = new Dictionary<int, List<DependPipeData>>();
        TextAsset asset = Resources.Load(fileName) as TextAsset;
        if (asset == null)
        {
            Debug.Log("load relics file failed");
            return;
        }
        string strTemp = asset.text;
        asset = null;

        // Records are separated by '|' and fields by ','. Each record needs at least eleven
        // fields: pipe id, element index, then position, Euler angles and scale as x, y, z
        // triples.
        string[] arrRecord = strTemp.Split('|');
        for (int i = 0; i < arrRecord.Length; i++)
        {
            if (arrRecord[i].Equals(string.Empty))
            {
                continue;
            }
            string[] arrField = arrRecord[i].Split(',');
            DependPipeData elemData = new DependPipeData();

            int pipeId = ConvertType.ToInt(arrField[0]);
            elemData.m_iElemIndex = ConvertType.ToInt(arrField[1]);
            elemData.m_vtLocalPos = new Vector3(ConvertType.ToFloat(arrField[2]), ConvertType.ToFloat(arrField[3]), ConvertType.ToFloat(arrField[4]));
            elemData.m_vtLocalEuler = new Vector3(ConvertType.ToFloat(arrField[5]), ConvertType.ToFloat(arrField[6]), ConvertType.ToFloat(arrField[7]));
            elemData.m_vtLocalScale = new Vector3(ConvertType.ToFloat(arrField[8]), ConvertType.ToFloat(arrField[9]), ConvertType.ToFloat(arrField[10]));

            // Records with the same pipe id are appended to one list, so a layout keeps the order
            // of the file.
            if (m_dictElemData.ContainsKey(pipeId))
            {
                List<DependPipeData> arrData = m_dictElemData[pipeId];
                arrData.Add(elemData);
            }
            else
            {
                List<DependPipeData> arrData = new List<DependPipeData>();
                arrData.Add(elemData);
                m_dictElemData.Add(pipeId, arrData);
            }
        }

        m_dictUsingElemData = new Dictionary<int, List<Elem>>();
    }

    /// <summary>
    /// Lets several pipe ids share a layout. Ids up to 17 pass through and 18 to 25 are remapped:
    /// for example 20 gives 5, 24 and 25 give 17, and 23 stays 23. Anything above 25 gives -1,
    /// which CreateElement treats as having no layout unless the table defines -1.
    /// </summary>
    protected virtual int ConvertPipeId(int pipeId)
    {
        if (pipeId <= 17)
        {
            return pipeId;
        }
        else if (pipeId == 18)
        {
            return 2;
        }
        else if (pipeId == 19)
        {
            return 3;
        }
        else if (pipeId == 20)
        {
            return 5;
        }
        else if (pipeId == 21)
        {
            return 9;
        }
        else if (pipeId == 22)
        {
            return 15;
        }
        else if (pipeId == 23)
        {
            return 23;
        }
        else if (pipeId == 24 || pipeId == 25)
        {
            return 17;
        }

        return -1;
    }

    public void CreateElement(EuSceneType sceneType, Transform trsfrmPipe, int pipeId, int pipeIndex)
    {
        pipeId = ConvertPipeId(pipeId);

        if (!m_dictElemData.ContainsKey(pipeId))
        {
            return;
        }

        List<DependPipeData> listData = m_dictElemData[pipeId];
        List<Elem> listElem = new List<Elem>();

        for (int i = 0; i < listData.Count; i++) // 每个种类的元素
        {
            DependPipeData data = listData[i];
            // In the glacier scene only element index 6 is placed, and every other entry of the
            // layout is skipped.
            if (sceneType == EuSceneType.eu_scene_glacier_jokul
                && data.m_iElemIndex != 6)
            {
                continue;
            }

            GameObject obj = m_oElemPool.Pop(data.m_iElemIndex);
            // Assigning to sharedMaterial changes the material that every object using it shares,
            // not just this copy.
            if (bChangeFarTreeTexture && data.m_iElemIndex == 6)
            {
                if (sceneType == EuSceneType.eu_scene_forest || sceneType == EuSceneType.eu_scene_glacier_jokul)
                {
                    obj.renderer.sharedMaterial.mainTexture = textureFarTree;
                }
            }
            // Parenting to the pipe first lets the stored values be applied as coordinates
            // relative to the pipe.
            obj.transform.parent = trsfrmPipe;
            obj.transform.localPosition = data.m_vtLocalPos;
            obj.transform.localEulerAngles = data.m_vtLocalEuler;
            obj.transform.localScale = data.m_vtLocalScale;

            listElem.Add(new Elem(data.m_iElemIndex, obj));

            // Reparenting keeps the world pose just computed, so the object stays where the pipe
            // put it but no longer moves with the pipe.
            obj.transform.parent = objRootOfPipePartElem.transform;
        }

        // Dictionary.Add throws if pipeIndex is already present, so a pipe index must be recovered
        // before it is created again. Ids with no layout return early and record nothing.
        m_dictUsingElemData.Add(pipeIndex, listElem);
    }

    public void RecoverElement(int pipeIndex)
    {
        // A pipe index with no placed elements is a no-op.
        if (!m_dictUsingElemData.ContainsKey(pipeIndex))
        {
            return;
        }

        List<Elem> listElem = m_dictUsingElemData[pipeIndex];
        for (int i = 0; i < listElem.Count; i++)
        {
            Elem elem = listElem[i];
            // Each object goes back with its element index, so the pool files it under the index
            // it was popped from.
            m_oElemPool.Push(elem.m_obj, elem.m_iobjIndex);
        }

        m_dictUsingElemData.Remove(pipeIndex);
        listElem = null;
    }
}
