/*
 * Holds inspector-assigned prefabs and textures for characters, carriers and ornaments, and builds
 * carrier and ornament instances from them. Awake registers the component as the static instance
 * that GetInstance returns, and OnDestroy clears it only while it is still the registered one, so
 * GetInstance returns null before any Awake and after that component is destroyed. GetCarrier
 * dispatches by vehicle index to a builder that instantiates a prefab and then strips child parts
 * or sets textures according to the level. Iron and fish builders first copy the material per
 * instance so texture changes stay local. GetRolerPrefab hands back prefab references, while
 * GetCarrier and GetOrnament return new instances or null for index 0.
 */
using System;
using UnityEngine;

public class PrefabMgr : MonoBehaviour 
{
    /// <summary>
    /// Set by Awake; if several of these components exist, the last one awakened is the one
    /// registered.
    /// </summary>
    private static PrefabMgr m_oInstance = null;
    public GameObject m_RolerMan;
    public GameObject m_RolerBoy;
    public GameObject m_RolerGirl;
    public GameObject m_RolerOldMan;
    public GameObject m_RolerPenguin;
    public GameObject m_RolerAlpaca;
    public GameObject m_RolerRefrigerator;
    public GameObject m_CarrierSwimRing;
    public GameObject m_CarrierSwinRing2;
    public GameObject m_CarrierSurfboard;
    public GameObject m_CarrierSurfboard2;
    public GameObject m_CarrierIron;
    public GameObject m_CarrierFish;
    public GameObject m_CarrierShell;
    public GameObject m_CarrierRaft;
    public Texture m_textureIron1;
    public Texture m_textureIron2;
    public Texture m_textureFish1;
    public Texture m_textureFish2;
    public GameObject m_ornamentWing;
    public GameObject m_ornamentSharkFin;
    public GameObject m_ornamentFeets;
    public GameObject m_ornamentGoldBag;
    public GameObject m_ornamentCape;
    public GameObject m_ornamentHat;
    public GameObject m_ornamentHair;
    public GameObject[] m_arrPipePart;

	public GameObject m_TerminalWaterPool;
	public GameObject m_RevealDanger;
	
	public Texture m_textureBall_1;
	public Texture m_textureBall_2;
	public Texture m_textureBall_3;
	public Texture m_textureBall_4;
    public GameObject m_SmokeEffect;
    public GameObject m_SprayEffect;
    public GameObject m_SnowEffect;

    public GameObject m_RolerShadow;
    public GameObject m_hatLeftTassel;
    public GameObject m_hatRightTassel;

    public Texture m_textureRock1;
    public Texture m_textureRock1Snow;
    public Texture m_textureRock2;
    public Texture m_textureRock2Snow;
    public Texture m_textureRock3;
    public Texture m_textureRock3Snow;
    public Texture m_textureRock4;
    public Texture m_textureRock4Snow;
    public Texture m_textureSnowGround;
    public Texture m_textureForestGrotto;
    private void Awake()
    {
        m_oInstance = this;
    }

    public static PrefabMgr GetInstance()
    {
        return m_oInstance;
    }

    private void OnDestroy()
    {
        if (m_oInstance == this)
        {
            m_oInstance = null;
        }

    }

    /// <summary>
    /// Indices 0 to 5 select the named character prefabs; any other index, negatives included,
    /// returns the refrigerator prefab. The prefab itself is returned, not an instance.
    /// </summary>
    public GameObject GetRolerPrefab(int rolerIndex)
    {
        switch (rolerIndex)
        {
            case 0:
                return m_RolerMan;
            case 1:
                return m_RolerBoy;
            case 2:
                return m_RolerGirl;
            case 3:
                return m_RolerOldMan;
            case 4:
                return m_RolerPenguin;
            case 5:
                return m_RolerAlpaca;
            default:
                return m_RolerRefrigerator;
        }
    }

    /// <summary>
    /// Index 0 means no carrier and returns null; 1 to 5 select swim ring, surfboard, iron, raft
    /// and shell; any other index, including negatives, builds a fish. The level is passed to the
    /// builder unchanged.
    /// </summary>
    public GameObject GetCarrier(int vehicleIndex, int carrierLevel)
    {
        switch (vehicleIndex)
        {
            case 0:
                return null;
            case 1:
                return GetSwimRingByLevel(carrierLevel);
            case 2:
                return GetSurfboardByLevel(carrierLevel);
            case 3:
                return GetIronByLevel(carrierLevel);
            case 4:
                return GetRaftByLevel(carrierLevel);
            case 5:
                return GetShellByLevel(carrierLevel);
            default:
                return GetFishByLevel(carrierLevel);
        }
    }
    GameObject GetSwimRingByLevel(int level)
    {
        GameObject go;
        // Level 1 or below (0 and negatives too) uses the first prefab; level 2 uses the second
        // prefab minus one child; level 3 and above keep the second prefab whole.
        if (level <= 1)
        {
            go = GameObject.Instantiate(m_CarrierSwimRing) as GameObject;
        }
        else
        {
            go = GameObject.Instantiate(m_CarrierSwinRing2) as GameObject;
            if (level == 2)
            {
                // The prefab must contain this child, otherwise FindChild returns null and the
                // next line throws.
                Transform sword = go.transform.FindChild("yazi_lingjian");
                // Detaching first removes the child from the hierarchy immediately, because
                // Destroy only takes effect at the end of the frame and the child would otherwise
                // still be found under go this frame.
                sword.parent = null;
                GameObject.Destroy(sword.gameObject);
            }
        }
        return go;

    }

    
    GameObject GetSurfboardByLevel(int level)
    {
        GameObject go;
        // Same level rule as the swim ring: level 2 drops chonglangban3 from the second prefab,
        // level 3 and above keep all of it.
        if (level <= 1)
        {
            go = GameObject.Instantiate(m_CarrierSurfboard) as GameObject;
        }
        else
        {
            go = GameObject.Instantiate(m_CarrierSurfboard2) as GameObject; 
            if (level == 2)
            {
                Transform surfboard3 = go.transform.FindChild("chonglangban3");
                surfboard3.parent = null;
                GameObject.Destroy(surfboard3.gameObject);
            }
        }
        return go;
        
    }

    GameObject GetIronByLevel(int level)
    {
        // Level 3 keeps iron3_mesh and textures it with the second texture; any other level sets
        // texture 1 (level 1 or below) or texture 2 (level 2, or 4 and above) and then removes
        // iron3_mesh. For example level 5 takes the else branch, gets texture 2 and loses
        // iron3_mesh.
        GameObject go = GameObject.Instantiate(m_CarrierIron) as GameObject;
        Transform iron = go.transform.FindChild("iron3_mesh");
        // Must run before the texture writes below, so they land on this instance's copy rather
        // than on the asset material used by every iron carrier.
        UseOwnMaterial(go, iron);
        if (level != 3)
        {
            if (level <= 1)
            {
                // sharedMaterial is this carrier's own copy, so the texture shows on each of its
                // parts that share it, and on no other iron carrier.
                iron.renderer.sharedMaterial.mainTexture = m_textureIron1;
            }
            else
            {
                iron.renderer.sharedMaterial.mainTexture = m_textureIron2;
            }
            // The texture was already set on the shared copy, so other parts of this carrier that
            // use it keep it after this mesh is gone.
            iron.parent = null;
            GameObject.Destroy(iron.gameObject);
        }
        else
        {
            iron.renderer.sharedMaterial.mainTexture = m_textureIron2;
        }
        return go;
    }

    GameObject GetFishByLevel(int level)
    {
        GameObject go = GameObject.Instantiate(m_CarrierFish) as GameObject;
        Transform fish = go.transform.FindChild("joint23");
        UseOwnMaterial(go, fish);
        // Level 3 keeps the crown and both rings with texture 2; every other level removes
        // crown_mesh, ring1_mesh and ring2_mesh, using texture 1 for level 1 or below and texture
        // 2 otherwise.
        if (level != 3)
        {
            Transform crown = fish.FindChild("crown_mesh");
            crown.parent = null;
            GameObject.Destroy(crown.gameObject);
            if (level <= 1)
            {
                // The carrier's own copy of the material: other fish carriers keep their texture.
                fish.renderer.sharedMaterial.mainTexture = m_textureFish1;
            }
            else
            {
                fish.renderer.sharedMaterial.mainTexture = m_textureFish2;
            }
            // Path is relative to joint23; ring2_mesh sits one joint deeper than ring1_mesh, under
            // joint28.
            Transform fin2 = fish.FindChild("joint25/joint26/joint27");
            Transform ring1 = fin2.FindChild("ring1_mesh");
            ring1.parent = null;
            GameObject.Destroy(ring1.gameObject);
            Transform ring2 = fin2.FindChild("joint28/ring2_mesh");
            ring2.parent = null;
            GameObject.Destroy(ring2.gameObject);
        }
        else
        {
            fish.renderer.sharedMaterial.mainTexture = m_textureFish2;
        }
        return go;
    }

    /// <summary>
    /// Gives the instance its own copy of the part's material, on each of its parts that shares
    /// it, so a texture set on it changes no other instance.
    /// </summary>
    void UseOwnMaterial(GameObject go, Transform part)
    {
        // Renderers are matched by reference to the part's current material, so parts with any
        // other material keep theirs; one copy is created per call and shared by all matched
        // renderers.
        Material matAsset = part.renderer.sharedMaterial;
        Material matOwn = new Material(matAsset);
        foreach (Renderer render in go.GetComponentsInChildren<Renderer>())
        {
            if (render.sharedMaterial == matAsset)
            {
                render.sharedMaterial = matOwn;
            }
        }
    }

    GameObject GetShellByLevel(int level)
    {
        GameObject go = GameObject.Instantiate(m_CarrierShell) as GameObject;
        Transform shellMesh = go.transform.FindChild("shell_a_mesh");
        // Level 1 or below removes both pearls, level 2 removes only pearl2_mesh, level 3 and
        // above keep both; both pearls are looked up under shell_a_mesh.
        if (level <= 1)
        {
            Transform pearl2 = shellMesh.FindChild("pearl2_mesh");
            pearl2.parent = null;
            GameObject.Destroy(pearl2.gameObject);
            Transform pearl1 = shellMesh.FindChild("pearl1_mesh");
            pearl1.parent = null;
            GameObject.Destroy(pearl1.gameObject);
        }
        else if (level == 2)
        {
            Transform pearl2 = shellMesh.FindChild("pearl2_mesh");
            pearl2.parent = null;
            GameObject.Destroy(pearl2.gameObject);
        }
        return go;
    }

    GameObject GetRaftByLevel(int level)
    {
        GameObject go = GameObject.Instantiate(m_CarrierRaft) as GameObject;
        // Level 1 or below keeps only the root and raft1_mesh; level 2 also keeps raft2_mesh;
        // level 3 and above keep every child.
        if (level <= 1)
        {
            // GetComponentsInChildren includes go's own transform, which Instantiate names after
            // the prefab with "(Clone)" appended; the raft(Clone) check is what spares the root,
            // so it relies on the prefab being named raft.
            Transform[] childTransforms = go.GetComponentsInChildren<Transform>();
            for (int i = 0, max = childTransforms.Length; i < max; ++i)
            {
                if (childTransforms[i].name.Equals("raft1_mesh") || childTransforms[i].name.Equals("raft(Clone)"))
                {
                    continue;
                }
                // The array was captured before the loop, so detaching entries does not change it;
                // any child of a kept mesh is not spared by name and is removed as well.
                childTransforms[i].parent = null;
                GameObject.Destroy(childTransforms[i].gameObject);
            }
        }
        else if (level == 2)
        {
            Transform[] childTransforms = go.GetComponentsInChildren<Transform>();
            for (int i = 0, max = childTransforms.Length; i < max; ++i)
            {
                if (childTransforms[i].name.Equals("raft1_mesh") || childTransforms[i].name.Equals("raft(Clone)") || childTransforms[i].name.Equals("raft2_mesh"))
                {
                    continue;
                }
                childTransforms[i].parent = null;
                GameObject.Destroy(childTransforms[i].gameObject);
            }
        }
        return go;
    }

    /// <summary>
    /// Index 0 returns null; 1 to 6 instantiate wing, shark fin, paired feet, gold bag, cape, or
    /// hat with tassels; any other index, negatives included, instantiates the hair ornament.
    /// </summary>
    public GameObject GetOrnament(int ornamentIndex)
    {
        switch (ornamentIndex)
        {
            case 0:
                return null;
            case 1:
                return GameObject.Instantiate(m_ornamentWing) as GameObject;
            case 2:
                return GameObject.Instantiate(m_ornamentSharkFin) as GameObject;
            case 3:
                // Two copies of the feet prefab are made and the second is attached under the
                // first, so returning the first carries both.
                GameObject goFront = GameObject.Instantiate(m_ornamentFeets) as GameObject;
                GameObject goEnd = GameObject.Instantiate(m_ornamentFeets) as GameObject;
                Conjunction(goFront.transform, goEnd.transform);
                return goFront;
            case 4:
                return GameObject.Instantiate(m_ornamentGoldBag) as GameObject;
            case 5:
                return GameObject.Instantiate(m_ornamentCape) as GameObject;
			case 6:
                GameObject ornamentHat = GameObject.Instantiate(m_ornamentHat) as GameObject;
                GameObject leftTassel = GameObject.Instantiate(m_hatLeftTassel) as GameObject;
                // Each tassel is parented before its local values are set so they are relative to
                // the hat; both tassels get the same position, rotation and scale.
                leftTassel.transform.parent = ornamentHat.transform;
                leftTassel.transform.localPosition = new Vector3(0.102f, -0.003f, 0.005f);
                leftTassel.transform.localEulerAngles = new Vector3(0, 270, 0);
                leftTassel.transform.localScale = new Vector3(1, 1, 1);

                GameObject rightTassel = GameObject.Instantiate(m_hatRightTassel) as GameObject;
                rightTassel.transform.parent = ornamentHat.transform;
                rightTassel.transform.localPosition = new Vector3(0.102f, -0.003f, 0.005f);
                rightTassel.transform.localEulerAngles = new Vector3(0, 270, 0);
                rightTassel.transform.localScale = new Vector3(1, 1, 1);
                return ornamentHat;
            default:
                return GameObject.Instantiate(m_ornamentHair) as GameObject;
        }
    }
    /// <summary>
    /// Renames the child to frog and places it under the parent at a fixed local position and
    /// rotation, set after reparenting so the child's earlier placement does not matter; local
    /// scale is left as reparenting sets it.
    /// </summary>
    public void Conjunction(Transform parentFrog, Transform childFrog)
    {
        childFrog.name = "frog";
        childFrog.parent = null;
        childFrog.parent = parentFrog;
        childFrog.localPosition = new Vector3(0.35f, -0.09f, -0.3f);
        childFrog.localEulerAngles = new Vector3(1.738f, 29.751f, 351.67f);
    }

    /// <summary>
    /// Returns two separate feet instances; unlike GetOrnament(3) it does not call Conjunction, so
    /// they are not joined to each other.
    /// </summary>
    public GameObject[] CloneFrontFrog()
    {
        GameObject[] retGos = new GameObject[2];
        retGos[0] = GameObject.Instantiate(m_ornamentFeets) as GameObject;
        retGos[1] = GameObject.Instantiate(m_ornamentFeets) as GameObject;
        return retGos;
    }
	
}
