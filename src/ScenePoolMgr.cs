using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Scene manager pool
/// </summary>
public class ScenePoolMgr {
	//Pool index of the warning board
	private const int WarningBoardPoolId = 17;

	//Pool
	public CScenePool m_oScenePool = null;
	
	//Use file data dictionary
	protected Dictionary<int, List<ElemData>>  _dictData = null;
	
	//Using object dictionary
	protected Dictionary<int, List<Elem>> _dictUsingObject = null;

	//Pseudo-container scene recovery
	private GameObject objSceneRoot;

	/// <summary>
	/// Constructor
	/// </summary>
	public ScenePoolMgr(string[] elemSet, string levelObstacleDataFilePath) {
		// Init must run first because it creates _dictData, which LoadFileDataToDict fills.
		Init(elemSet, levelObstacleDataFilePath);
		LoadFileDataToDict(levelObstacleDataFilePath);
	}
	
	//No constructor parameter file 
	public ScenePoolMgr(string[] elemSet) {
		// No layout data is loaded here, so every create call returns early and places nothing.
		Init(elemSet, "EndLess0_0");
	}
	
	/// <summary>
	/// object initialization
	/// </summary>
	/// <param name="elemSet">scene elements Collection</param>
	/// <param name="levelObstacleDataFilePath">data file path</param>
	private void Init(string[] elemSet, string levelObstacleDataFilePath) {
		//Initialize pool
		m_oScenePool = new CScenePool(elemSet);
		
		//Initialize obstacle root object 
		objSceneRoot = new GameObject();
		objSceneRoot.name = levelObstacleDataFilePath;
		
		//Initialize dictionary 
		_dictUsingObject = new Dictionary<int, List<Elem>>();
		_dictData = new Dictionary<int, List<ElemData>>();
	}
	
	/// <summary>
	/// The container of a pipe index, reused when the index comes again, so a long run makes no
	/// more containers than it has indexes.
	/// </summary>
	private GameObject GetPipeContainer(int pipeIndex) {
		Transform trsContainer = objSceneRoot.transform.FindChild(pipeIndex.ToString());
		return null != trsContainer ? trsContainer.gameObject : new GameObject();
	}
	
	/// <summary>
	/// File data to serialize and stored in a dictionary
	/// </summary>
	/// <param name="filePath">File Path</param>
	private void LoadFileDataToDict(string filePath) {
		//Load file from path 
		TextAsset textAsset = Resources.Load(filePath) as TextAsset;
		// A missing resource leaves _dictData empty, so later create calls place nothing.
		if (textAsset == null) {
			Debug.Log("invalid path" + filePath);
			return;
		}
		
		//read data 
		string dataStr = textAsset.text;
		textAsset = null;
		
		//Analyze data 
		string[] arrRecord = dataStr.Split('|');
		
		//Content :(pipeIndex, pipeId, x, y, z, eulerAngle, scale)
		for (int i = 0, length = arrRecord.Length - 1; i < length; i++) {
			// The piece after the last '|' is skipped, so each record must end with '|'. A record
			// needs at least 11 fields or indexing throws. Example "3,5,0,0,10,0,90,0,1,1,1|"
			// gives pipe 3, id 5, position (0,0,10), angles (0,90,0) and scale (1,1,1).
			string[] data = arrRecord[i].Split(',');
			int pipeIndex = ConvertType.ToInt(data[0]);
			int elemId = ConvertType.ToInt(data[1]);
			Vector3 pos = new Vector3(ConvertType.ToFloat(data[2]), ConvertType.ToFloat(data[3]), ConvertType.ToFloat(data[4]));
			Vector3 eulerAngle = new Vector3(ConvertType.ToFloat(data[5]), ConvertType.ToFloat(data[6]), ConvertType.ToFloat(data[7]));
			Vector3 scale = new Vector3(ConvertType.ToFloat(data[8]), ConvertType.ToFloat(data[9]), ConvertType.ToFloat(data[10]));
			
			// Records that share a pipe index are kept together in file order.
			if (_dictData.ContainsKey(pipeIndex)) {
				List<ElemData> elemList = _dictData[pipeIndex];
				elemList.Add(new ElemData(elemId, pos, eulerAngle, scale));
			}
			else {
				List<ElemData> elemList = new List<ElemData>();
				elemList.Add(new ElemData(elemId, pos, eulerAngle, scale));
				_dictData.Add(pipeIndex, elemList);
			}
		}
	}
	
	/// <summary>
	/// build on each pipe scene
	/// </summary>
	/// <param name="pipeIndex">pipe index</param>
	public void CreateElem(int pipeIndex) {
		//If the pipe does not contain the current scene returns directly to
		if (!_dictData.ContainsKey(pipeIndex)) {
			return;
		}

		//Get the data of the current pipe
		List<ElemData> elemGroup = _dictData[pipeIndex];//current scene order list
		int elemCount = elemGroup.Count;//total current scene a few

		//Iterate through all data in this pipe
		List<Elem> usingObjectList = new List<Elem>();
		
		GameObject pipeContainer = GetPipeContainer(pipeIndex);
		pipeContainer.name = pipeIndex.ToString();
		pipeContainer.transform.parent = objSceneRoot.transform;
		
		for (int i = 0; i < elemCount; i++) {	
			ElemData elemData = elemGroup[i];
			
			//according to id to pop scences scene elements from pool stack
			GameObject obj = m_oScenePool.Pop(elemData._iElemId);
			
			// A failed pop is skipped, so the using list can be shorter than the layout data.
			if (obj == null) {
				continue;
			}
			
			obj.transform.position = elemData._vtPos;//note the order !! position should be initialized first, transmission scene
			obj.transform.eulerAngles = elemData._vtEulerangle;//according to the angle scene x, y, z component along the X, Y, Z axes in the world space rotation of
			obj.transform.localScale = elemData._vtScale;	
			obj.transform.parent = pipeContainer.transform;

			//using the object handed to the dictionary manager _dictUsingObject
			usingObjectList.Add(new Elem(elemData._iElemId, obj));
		}		
		// Add throws if this pipe index is still in use and has not been recovered.
		_dictUsingObject.Add(pipeIndex, usingObjectList);
		// The layout is used once; a second call for the same pipe returns early.
		_dictData.Remove(pipeIndex);
	}

	/// <summary>
	/// Recovery scene elements to its pool
	/// </summary>
	/// <param name="pipeIndex">pipe index</param>
	public void RecoverElem(int pipeIndex) {
		// Recovery is a no-op if the pool or the dictionary was never set up.
		if (_dictUsingObject == null || m_oScenePool == null) {
			return;
		}
		if (!_dictUsingObject.ContainsKey(pipeIndex)) {
			return;
		}
		
		//Takes all the scene elements of the current pipe 
		List<Elem> elemGroup = _dictUsingObject[pipeIndex];
		int elemCount = elemGroup.Count;
		for (int i = 0; i < elemCount; i++) {
			//Loop through all the scene and recycling
			m_oScenePool.Push(elemGroup[i].m_obj, elemGroup[i].m_iobjIndex);
		}
		// The key is removed, so recovering the same pipe twice does nothing the second time.
		_dictUsingObject.Remove(pipeIndex);
		
		elemGroup = null;
	}	

	/// <summary>
	/// Create obstacles in the Endless level
	/// </summary>
	/// <param name="pipeIndex">pipe index</param>
	/// <param name="pipeId">Current pipe type</param>
	/// <param name="trsPipe">obstacle placement position datum</param>
	public void CreateObstacleInEndless(int pipeIndex, int pipeId, Transform trsPipe, int endLevelPipeIndex, out bool bExistObs) {
			bExistObs = CreateConcreteObstacleInEndless(pipeIndex, trsPipe, endLevelPipeIndex);
	}

	/// <summary>
	/// Create obstacles in Endless specific level
	/// </summary>
	/// <param name="pipeIndex">Crude pipe index</param>
	/// <param name="trsPipe">obstacle placement Transform</param>
	/// <param name="endLevelPipeIndex">is not all to create the scene elements, the pipeline number pipe does not alarm point CandidatePipes to insert index manual records traversal when cleared</param>
	/// <returns></returns>
	private bool CreateConcreteObstacleInEndless(int pipeIndex, Transform trsPipe, int endLevelPipeIndex) {
		//If the pipe does not contain the current scene returns directly to
		if (!_dictData.ContainsKey(pipeIndex)) {
			return false;
		}
		
		//Get the data of the current pipe
		List<ElemData> elemGroup = _dictData[pipeIndex];//current scene order list
		int elemCount = elemGroup.Count;//total current scene a few

		//Iterate through all data in this pipe
		List<Elem> usingObjectList = new List<Elem>();
		
		GameObject pipeContainer = GetPipeContainer(pipeIndex);
		pipeContainer.name = pipeIndex.ToString();
		pipeContainer.transform.parent = objSceneRoot.transform;
		
		for (int i = 0; i < elemCount; i++) {	
			ElemData elemData = elemGroup[i];
			
			//Endless in moving barriers are not generated in advance to 
			if (elemData._iElemId == (int)CityPipe.elem_move) {
				continue;
			}
			
			//according to id to pop scences scene elements from pool stack
			GameObject obj = m_oScenePool.Pop(elemData._iElemId);
			
			if (obj == null) {
				continue;
			}
			
			// Local values are applied under the pipe, and moving the object to the container
			// afterwards keeps its world pose, so the pipe's rotation is baked in.
			obj.transform.parent = trsPipe;//be sure to first hang in the Pipe parent node, otherwise the pipe rotation of Z axis leads to a fault animal, abnormal rotation of the scene elements
			obj.transform.localPosition = elemData._vtPos;//note the order !! position should be initialized first, transmission scene
			obj.transform.localEulerAngles = elemData._vtEulerangle;//according to the angle scene x, y, z component along the X, Y, Z axes in the world space rotation of
			obj.transform.localScale = elemData._vtScale;	
			obj.transform.parent = pipeContainer.transform;
			
			//using the object handed to the dictionary manager _dictUsingObject
			usingObjectList.Add(new Elem(elemData._iElemId, obj));
			
			//Using glaciers ground trigger Detection
			if (elemData._iElemId == (int)CityPipe.elem_iceTrigger) {
				obj.GetComponent<IceTrigger>().SetDangerReveal();
			}
			//Using UI board coconut falls to detect
			else if (elemData._iElemId == (int)CityPipe.elem_coconut_cast) {
				obj.GetComponent<CoconutCast>().SetDangerReveal();
			}
		}		
		// Stored under endLevelPipeIndex, not pipeIndex, and the layout is not removed, so the
		// same layout can be built again for later pipes. Recovery must use endLevelPipeIndex, and
		// reusing a key that is still in use throws.
		_dictUsingObject.Add(endLevelPipeIndex, usingObjectList);
		return true;
	}

	/// <summary>
	/// Obstacles of each pipeline in the creation of
	/// </summary>
	/// <param name="pipeIndex">pipe index</param>
	/// <param name="trsPipe">Pipe pipe parent Transform</param>
	public void CreateObstacle(int pipeIndex, int pipeId, Transform trsPipe) {
		//create obstacles
		bool bExistObs = CreateConcreteObstacle(pipeIndex, trsPipe);
		
		//Alert board generated
		CreateWarningBoard(bExistObs, pipeIndex, pipeId, trsPipe, WarningBoardPoolId);
	}
	
	/// <summary>
	/// Generation warning board
	/// </summary>
	/// <param name="bExistObstacle">Pipe if there is an obstacle</param>
	/// <param name="pipeIndex">pipe index</param>
	/// <param name="pipeId">pipe type</param>
	/// <param name="trsPipe">Pipe pipe parent Transform</param>
	public void CreateWarningBoard(bool bExistObstacle, int pipeIndex, int pipeId, Transform trsPipe, int warningBoardIndex) {
		//Alert board uPop plate two

		bool topLight = false;
		bool midLight = false;
		// Only pipes without an obstacle are checked by type; pipe types not listed below get no
		// board.
		if (!bExistObstacle) {
			switch (pipeId) {

			//Only bright upper surface of the warning board 
			case (int)publ_config.pipeline_stoneroad:
			case (int)publ_config.pipeline_hall:
			case (int)publ_config.pipeline_hall_slope_wall:
				topLight = true;
				break;
				
			//Only bright intermediate surface warning board 
			case (int)publ_config.pipeline_roof:
			case (int)publ_config.pipeline_slit:
			case (int)publ_config.pipeline_starry:
				midLight = true;
				break;
				
			case (int)publ_config.pipeline_double_stone:
				//create two plates prop Alert
				break;

			case (int)publ_config.pipeline_waterfall:
			case (int)publ_config.pipeline_seaIcefloes:
			case (int)publ_config.pipeline_snowhill:
				//to bright two plates prop Alert
				bExistObstacle = true;
				break;
				
			default: 
				return;
			}
		}
		
		List<Elem> usingObjectList = null;
		// An existing list for this pipe is reused; otherwise a new one is added.
		if (!bExistObstacle && !_dictUsingObject.ContainsKey(pipeIndex)) {
			//There is no obstacle on the road 
			usingObjectList = new List<Elem>();
			_dictUsingObject.Add(pipeIndex, usingObjectList);
		}
		else if (_dictUsingObject.ContainsKey(pipeIndex)) {
			//There is an obstacle on the road 
			usingObjectList = _dictUsingObject[pipeIndex];
		}
		else {
			usingObjectList = new List<Elem>();
			_dictUsingObject.Add(pipeIndex, usingObjectList);
		}
		
		// The pipe's parent must have a child named PosMid0, or placing the board fails.
		Transform trsMid = trsPipe.parent.FindChild(CommonData.PIPE_ENTRY_POINT_NAME);
		GameObject objWarnBoard = m_oScenePool.Pop(warningBoardIndex);
		// Boards are tracked with the pipe's objects so that recovery sees them.
		usingObjectList.Add(new Elem(warningBoardIndex, objWarnBoard));
		//Do not walk into a pipeline goods
		if (pipeId == (int)publ_config.pipeline_double_stone) {
			// The double stone pipe gets two boards, one on the right and one on the left.
			objWarnBoard.GetComponent<WarnBoard>().ShowBoard(false, false, true);
			SetWarningBoardPos(objWarnBoard.transform, trsMid, 1);
			//generation of the left plate
			GameObject objWarnBoardLeft = m_oScenePool.Pop(warningBoardIndex);
			usingObjectList.Add(new Elem(warningBoardIndex, objWarnBoardLeft));
			objWarnBoardLeft.GetComponent<WarnBoard>().ShowBoard(false, true, false);
			SetWarningBoardPos(objWarnBoardLeft.transform, trsMid, -1);
		}
		else {
			objWarnBoard.GetComponent<WarnBoard>().ShowBoard(bExistObstacle, topLight, midLight);
			SetWarningBoardPos(objWarnBoard.transform, trsMid, 1);
		}
	}

	/// <summary>
	/// set up alert boards on the door
	/// </summary>
	/// <param name="warnBoard">Alert board</param>
	/// <param name="beginPipePoint">pipe starting point, the target center </param>
	/// <param name="rightSide">1 right, -1 left plates pop</param>
	private void SetWarningBoardPos(Transform warnBoard, Transform beginPipePoint, int rightSide) {
		// Example: the board goes 7 units to the side (right for 1, left for -1), 9 units up in
		// world space and 3 units forward of the pipe start.
		warnBoard.position = beginPipePoint.position + beginPipePoint.right * 7 * rightSide + Vector3.up * 9 + beginPipePoint.forward * 3;
		warnBoard.rotation = beginPipePoint.rotation;
	}

	/// <summary>
	/// Create specific obstacles
	/// </summary>
	/// <param name="pipeIndex">pipe index</param>
	private bool CreateConcreteObstacle(int pipeIndex, Transform trsPipe) {
		//If the pipe does not contain the current scene returns directly to
		if (!_dictData.ContainsKey(pipeIndex)) {
			return false;
		}
		
		//Get the data of the current pipe
		List<ElemData> elemGroup = _dictData[pipeIndex];//current scene order list
		int elemCount = elemGroup.Count;//total current scene a few

		//Iterate through all data in this pipe
		List<Elem> usingObjectList = new List<Elem>();
		
		GameObject pipeContainer = GetPipeContainer(pipeIndex);
		pipeContainer.name = pipeIndex.ToString();
		pipeContainer.transform.parent = objSceneRoot.transform;
		// This records whether a moving barrier was placed, for the result check below.
		bool bHasMoveElem = false;
		for (int i = 0; i < elemCount; i++) {	
			ElemData elemData = elemGroup[i];
			//In galaxy camera mode moving obstacles are skipped
			if (CameraFollow.g_bGlaxyY && elemData._iElemId == (int)CityPipe.elem_move) {
				continue;
			}
			
			if (elemData._iElemId == (int)CityPipe.elem_move) {
				bHasMoveElem = true;
			}
			
			//according to id to pop scences scene elements from pool stack
			GameObject obj = m_oScenePool.Pop(elemData._iElemId);

			if (obj == null) {
				continue;
			}

			obj.transform.parent = trsPipe;//be sure to first hang in the Pipe parent node, otherwise the pipe rotation of Z axis leads to a fault animal, abnormal rotation of the scene elements
			obj.transform.localPosition = elemData._vtPos;//note the order !! position should be initialized first, transmission scene
			obj.transform.localEulerAngles = elemData._vtEulerangle;//according to the angle scene x, y, z component along the X, Y, Z axes in the world space rotation of
			obj.transform.localScale = elemData._vtScale;	
			obj.transform.parent = pipeContainer.transform;
				
			//using the object handed to the dictionary manager _dictUsingObject
			usingObjectList.Add(new Elem(elemData._iElemId, obj));
			
			//Using glaciers ground trigger Detection
			if (elemData._iElemId == (int)CityPipe.elem_iceTrigger) {
				obj.GetComponent<IceTrigger>().SetDangerReveal();
			}
			//Using UI board coconut falls to detect
			else if (elemData._iElemId == (int)CityPipe.elem_coconut_cast) {
				obj.GetComponent<CoconutCast>().SetDangerReveal();
			}
		}		
		_dictUsingObject.Add(pipeIndex, usingObjectList);
		_dictData.Remove(pipeIndex);
		
		// When the only placed element is the moving barrier, the pipe is reported as having no
		// obstacle, so the warning board logic treats the road as clear.
		if (bHasMoveElem && usingObjectList.Count == 1) {
			return false;
		}
		
		return true;
	}
	
	/// <summary>
	/// Obstacles recovery
	/// </summary>
	/// <param name="pipeIndex">pipe index</param>
	public void RecoverObstacle(int pipeIndex) {
		if (_dictUsingObject == null || m_oScenePool == null) {
			return;
		}
		if (!_dictUsingObject.ContainsKey(pipeIndex)) {
			return;
		}
		
		//Takes all the scene elements of the current pipe 
		List<Elem> elemGroup = _dictUsingObject[pipeIndex];
		int elemCount = elemGroup.Count;
		for (int i = 0; i < elemCount; i++) {
			// tip board no recovery
			if (elemGroup[i].m_iobjIndex == (int)CityPipe.elem_WarnBoard || elemGroup[i].m_iobjIndex == (int)CityPipe.elem_RepeatStart) {
				continue;
			}
			//Loop through all the scene and recycling
			m_oScenePool.Push(elemGroup[i].m_obj, elemGroup[i].m_iobjIndex);
		}

		_dictUsingObject.Remove(pipeIndex);
		elemGroup = null;
	}
}
