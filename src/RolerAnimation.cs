/*
 * Plays a role's legacy Animation clips through two tables indexed by EuAnimationType, one of clip
 * names and one of speeds, so callers request a state instead of a clip. SetCurPlayAnim is the
 * single switch point: it skips repeats, applies the table speed and cross-fades. PlayRotateAnim
 * and PlayRotateBackAnim pair up through the bBackLeft and bBackRight flags and a recorded start
 * time, so a roll back starts from where the roll reached. When m_bCheckRotateAnim is set, Update
 * returns to the run idle once a roll back is nearly rewound. The rest attaches ornaments to bone
 * objects with per-role offsets.
 */
using UnityEngine;

//任何含有动画的都必须挂上animation组建
public class RolerAnimation : MonoBehaviour
{//角色父对象

	public GameObject m_objRoot;
	public GameObject m_objHead;
    public GameObject m_objBack;
	public GameObject m_objLeftFoot;
	public GameObject m_objRightFoot;
    public GameObject m_objFrontLeftFoot;
    public GameObject m_objFrontRightFoot;
    public GameObject m_objChest;
	//渲染体，用于模型的渐隐渐现。
	public Renderer m_oRenderRoler;

	/// <summary>
	/// Last state accepted by SetCurPlayAnim; requests for it again are ignored until ResetAnimData
	/// sets it back to anim_default.
	/// </summary>
	public EuAnimationType m_euAnimState;
	//播放动画的数组,修改的时候一定要确保其和EuAnimationType的紧密联系
	protected  string[] arrAnimName;
	//播放动画的速度
	protected float[] arrAnimSpeed;

	protected string curPlayAnim;

	/// <summary>
	/// Time.time when a left or right roll started; the matching roll back starts its clip at the
	/// time elapsed since then.
	/// </summary>
	protected float fBeginPlayTime;
	private float RotateAngle=40;//自身扭转角度，幅度大小,可配置

	private float m_fRotateSpeed=2;//速度，快慢,可配置


    //解决不能左右旋转一次多次使用。
    private bool bBackLeft = false;
    /// <summary>
    /// Set by PlayRotateAnim and cleared when the roll back finishes. While either flag is set, a
    /// new roll is refused, and PlayRotateBackAnim proceeds only for the side whose flag is set.
    /// </summary>
    private bool bBackRight = false;
    //第三人称载体，用于最终角色可动态配置载体。
    public GameObject m_objCarrier;

	//开始播放躺下动画的时间
	protected float fLieAnimStartTime;

	private bool m_bBeginCheck = false;//开始检测,不检测的过程中肯定播放了躺下动画，用于提高效率

	/// <summary>
	/// Roll speeds for third- and first-person view, read by SetUsingRotateAnim and set by
	/// subclasses.
	/// </summary>
	protected float m_fThirdRotateSpeed;
	protected float m_fFirstRotateSpeed;

	/// <summary>
	/// Turns on the per-frame roll-back check in Update.
	/// </summary>
	public bool m_bCheckRotateAnim;
	
	/// <summary>
	/// Clip names are indexed by EuAnimationType cast to int, so the order must match the enum.
	/// arrAnimSpeed is not filled here; subclasses must supply it with the same layout before
	/// SetCurPlayAnim runs.
	/// </summary>
	public RolerAnimation ()
	{
		m_euAnimState = EuAnimationType.anim_default;
		arrAnimName = new string[]{"slideidle" , "left" , "left" , "right" ,"right" , "swim" ,"run" , "sit","fall" ,"hypsokinesis" ,"fly" , "flyEnd" ,"fly2"};
		curPlayAnim = string.Empty;
	}

	/// <summary>
	/// 设置使用左右翻滚的动画名称
	/// </summary>
	public virtual void SetUsingRotateAnim(){
		string animName1 = "left";
		string animName2 = "right";
		float speed = m_fThirdRotateSpeed;

		// In first-person follow mode, the clips with the one suffix and the first-person speed
		// replace the third-person ones.
		if (CGameDataMgr.Instance.IsFirstFollow ()) {
			animName1 = "leftone";
			animName2 = "rightone";
			speed = m_fFirstRotateSpeed;
		}
		//替换数组中对应的元素
		for (int i = (int)EuAnimationType.anim_to_left; i<= (int)EuAnimationType.anim_back_right ;++i ) {
			if (i  % 2 == 1) {
				arrAnimSpeed[i] = speed;
			} else {
				arrAnimSpeed[i] = -speed;
			}
			if (i <= (int)EuAnimationType.anim_back_left) {
				arrAnimName[i] = animName1;
			} else {
				arrAnimName [i] = animName2;
			}
		} 

	}


	/// <summary>
	/// Clears both roll flags and the remembered state, so the next SetCurPlayAnim request is never
	/// dropped as a repeat.
	/// </summary>
	public void ResetAnimData(){
		bBackLeft = false;
		bBackRight = false;
		m_euAnimState=EuAnimationType.anim_default;
	}

	/// <summary>
	/// Writes the speed onto the clip's AnimationState; anim_default has no clip slot and is
	/// skipped.
	/// </summary>
	private void SetAnimPlaySpeed(EuAnimationType state , float speed){
		if (state== EuAnimationType.anim_default) {
			return ;		
		}
		int index = (int)state;
		this.animation[arrAnimName[index]].speed = speed;
	}
	
	/// <summary>
	/// Does nothing while swimming. A roll back counts as finished once the shared roll clip has
	/// played back below about 5% of its length; the flag is then cleared and the run idle starts.
	/// For example, a 1 s clip backed out from 0.6 s at speed -1 reaches 0.05 after about 0.55 s.
	/// </summary>
	private void CheckRotateBackAnimPlayFinish () {
		if (animation.IsPlaying(arrAnimName[(int)EuAnimationType.anim_swim])) {
			return;
		}
		if (m_euAnimState == EuAnimationType.anim_back_left) {
			if (animation[arrAnimName[(int)EuAnimationType.anim_to_left]].normalizedTime < 0.051f) {
				bBackLeft = false;
				//合并一下关于判断为run动画的问题，为了方面修改
				PlayRunIdle();
			}
		} else if (m_euAnimState == EuAnimationType.anim_back_right) {
			if (animation[arrAnimName[(int)EuAnimationType.anim_to_right]].normalizedTime < 0.05f) {
				bBackRight = false;
				
				PlayRunIdle();
			}
		}
	}
	
	public bool IsPlaySwimAnim(){
		return this.animation.IsPlaying(arrAnimName[(int)EuAnimationType.anim_swim]);
	}
	
	/// <summary>
	/// Skipped while swimming or during the countdown. Otherwise it cross-fades over 0.2 s to the
	/// first- or third-person run idle chosen by the view mode, and does nothing if that clip is
	/// absent.
	/// </summary>
	public void PlayRunIdle() {

			if (animation.IsPlaying(arrAnimName[(int)EuAnimationType.anim_swim]) || GameMgr.Instance.m_euGameState == EU_GAME_STATE.enum_game_state_countdown)
				return;

				if (CGameDataMgr.Instance.IsFirstFollow()) {
					if(animation["firstRunIdle"]!=null){
						
						animation["firstRunIdle"].speed = 1.0f;
						animation.CrossFade ("firstRunIdle", 0.2f);
					}
				} else {
					if(animation["thirdRunIdle"]!=null){
						animation["thirdRunIdle"].speed = 1.0f;
						animation.CrossFade("thirdRunIdle",0.2f);
					}
				}
	}
	


	private void RotateCarrier() {
		//修改载体的方法,当单独旋转一个物体，而不是使用父物体的时候使用此方法
		Quaternion oRotate = Quaternion.identity;
		switch (m_euAnimState) {
		case EuAnimationType.anim_to_left:
			oRotate = Quaternion.Euler(new Vector3(0, RotateAngle, 0));
			break;
		case EuAnimationType.anim_to_right:
			oRotate = Quaternion.Euler(new Vector3(0, -RotateAngle, 0));
			break;
		}
		
		if (null != m_objCarrier ) {
			m_objCarrier.transform.localRotation = Quaternion.Lerp(m_objCarrier.transform.localRotation , oRotate, m_fRotateSpeed*Time.deltaTime);
		}
	}
	
	/// <summary>
	/// Resetting first keeps the hypsokinesis request from being dropped as a repeat.
	/// </summary>
	public void ResetEulerAngle() {
		
		ResetAnimData();
		SetCurPlayAnim(EuAnimationType.anim_hypsokinesis);

	}

	/// <summary>
	/// No trip animation plays during the countdown.
	/// </summary>
	public void PlayTripAnim(){
		if (GameMgr.Instance.m_euGameState == EU_GAME_STATE.enum_game_state_countdown) {
			return ;		
		}
		SetCurPlayAnim(EuAnimationType.anim_fall);
	}
	
	//下面和状态有关系
	public virtual void SetCurPlayAnim(EuAnimationType state) {
        
		// anim_default has no clip, and a request for the state already playing changes nothing.
		if(state == EuAnimationType.anim_default) {
			return ;
		}


		if(m_euAnimState == state) { 
			return;
		}

		// The previous clip name decides below whether to cross-fade or cut.
		string lastPlayName = curPlayAnim;
		//设置当前的动画对应的播放速度
	
		int index = (int)state;
	
		// curPlayAnim is updated before the missing-clip check, but m_euAnimState is not, so a
		// request whose clip is absent can be made again.
		curPlayAnim = arrAnimName[index];
        //如果播放的动画不在配置文件中则直接gg。

        if (animation[curPlayAnim] == null) {
            return;
        }
		SetAnimPlaySpeed(state, arrAnimSpeed [index]);
		
		m_euAnimState = state;

        //记录一下左右旋转的开始时间，用于返回的计算
		if (state == EuAnimationType.anim_to_left ||
            state == EuAnimationType.anim_to_right) {
			fBeginPlayTime = Time.time;
		}
		
	
	//回调动画的开始时间设置
	    float curBeginTime = 0;
		if(state == EuAnimationType.anim_back_left  ||
		   state == EuAnimationType.anim_back_right) {
			// A roll back starts at the time the roll has run, capped at the clip length. A roll
			// started 0.3 s ago on a 0.5 s clip backs out from 0.3; one started 2 s ago backs out
			// from 0.5.
			curBeginTime = Time.time - fBeginPlayTime;
			curBeginTime = curBeginTime < animation[curPlayAnim].length ? curBeginTime : animation[curPlayAnim].length;
		}

		// Every other state starts from the beginning of its clip.
		animation[curPlayAnim].time = curBeginTime;

		//其他动画都直接切换
		if (!lastPlayName.Equals (arrAnimName [(int)EuAnimationType.anim_swim])) {
			// Leaving the swim clip cuts instantly with Play instead of cross-fading over 0.2 s.
			this.animation.CrossFade (curPlayAnim , 0.2f);
		} else {
			//游泳的过程中，首先需要得到时间然后再进行播放
			this.animation.Play(curPlayAnim);
		}

	}
	
	public float GetSitAnimLength(){
		return animation["sit"].length;
	}
	
	private void PlayIdleAnim() {
	}
	
		
		
	/// <summary>
	/// 转身
	/// </summary>
	/// <param name='bLeft'>
	/// B left.向左转身=true
	/// </param>
	public void PlayRotateAnim(bool bLeft , bool bNoVehicle) {
		// A new roll is refused until the previous roll back has cleared its flag.
		EuAnimationType euRotate =EuAnimationType.anim_to_left;
        //连续使用左右翻滚时，第一次播放时间没有。
        if (bBackLeft  || bBackRight) {
            return;
        }

		if (bNoVehicle) {
		} else {
			if (bLeft) {
				euRotate = EuAnimationType.anim_to_left;
				bBackLeft = true;
	        }else {
				euRotate = EuAnimationType.anim_to_right;
				bBackRight = true;
	        }
		}
        //播放转身动画
        SetCurPlayAnim(euRotate);
	}


	/// <summary>
	/// The roll-back check runs only while m_bCheckRotateAnim is set.
	/// </summary>
	void Update() {
		if (m_bCheckRotateAnim) {
			CheckRotateBackAnimPlayFinish();
		}
	}
	/// <summary>
	/// 翻滚回到站立动画
	/// </summary>
	/// <param name='bLeft'>
	/// B left.
	/// </param>
	public void PlayRotateBackAnim(bool bLeft ,bool bNoVehicle) {
		// Proceeds only when the flag for the requested side is set. A back request without a
		// prior roll, or for the opposite side, is ignored.
		EuAnimationType euBack = EuAnimationType.anim_back_left;

		if (bNoVehicle) {
		}
		else if (bLeft){
			euBack = EuAnimationType.anim_back_left;
		} else {
			euBack = EuAnimationType.anim_back_right;
		}
		if (bLeft && !bBackLeft) {
			return;
		}
		if (!bLeft && !bBackRight) {
			return;
		}
		if (bBackLeft && euBack == EuAnimationType.anim_back_right) {
			return;
		}
		if (bBackRight && euBack == EuAnimationType.anim_back_left) {
			return;

		}
		
        //播放从转身回到站立的动画
        SetCurPlayAnim(euBack);
	}

	public void PlayCheer()
	{
	}

	public void PlayIdle()
	{
		// Cross-fades straight to the clip named idle, bypassing the tables and m_euAnimState.
		animation.CrossFade("idle");
	}


	/// <summary>
	/// Out-of-range types are ignored. A new speed takes effect the next time SetCurPlayAnim
	/// switches to that type, not on a clip already playing.
	/// </summary>
	public void SetAnimSpeed(EuAnimationType animType , float speed){
		int index = (int)animType;
		if (index < arrAnimSpeed.Length) {
			arrAnimSpeed[index] = speed;		
		}
	}

	/// <summary>
	/// Reparents the first two array entries onto the front feet with fixed local offsets and the
	/// given uniform scale, so the array needs at least two elements.
	/// </summary>
	public GameObject[] SetFrontFrog(GameObject[] arrFrog , float scale){
		Vector3 vecScale = new Vector3(scale , scale , scale);

		Vector3 leftFrogPos = new Vector3(-0.01124187f,0.0664607f,0.02887944f);
		Vector3 leftFrogEuler = new Vector3(273.6527f,290.5104f,156.2681f);
		
		arrFrog[0].transform.forward = transform.forward;
		arrFrog[0].transform.parent = m_objFrontLeftFoot.transform ;
		arrFrog[0].transform.localScale = vecScale;
		arrFrog[0].transform.localPosition = leftFrogPos;
		arrFrog[0].transform.localEulerAngles = leftFrogEuler;
		
		Vector3 rightPos = new Vector3(-0.005400537f,-0.09103207f,-0.02861633f);
		Vector3 rightEuler = new Vector3(86.37204f,89.04829f,3.672717f);
		
		arrFrog[1].transform.forward = transform.forward;
		arrFrog[1].transform.parent = m_objFrontRightFoot.transform ;
		arrFrog[1].transform.localScale = vecScale;
		arrFrog[1].transform.localPosition =rightPos ;
		arrFrog[1].transform.localEulerAngles = rightEuler;

		return arrFrog;

	}

	/// <summary>
	/// The parent bone is chosen from the decoration and role indexes held in SelectUI. Frog feet
	/// are handled whole in their own case and return early: the prefab becomes the left foot, and
	/// its child named frog, if present, moves to the right foot, each with per-role offsets. Every
	/// other category gets the shared pos, euler and uniform scale at the end.
	/// </summary>
	public void AddOrnamentToRoler( GameObject prefab , Vector3 pos , float scale , Vector3 euler) {
		
		EuOrnamentCategory type =  (EuOrnamentCategory)(SelectUI.m_iSelectDecorationIndex);
		EuRoler curRoler = (EuRoler)(SelectUI.m_iSelectRolerIndex);
		prefab.transform.forward = transform.forward;
		switch (type) {
			case EuOrnamentCategory.eu_demon_wings:
				if (curRoler == EuRoler.eu_roler_refrigerator)
					prefab.transform.parent = m_objHead.transform ;
				else
					prefab.transform.parent = m_objChest.transform ;
				break;
				
			case EuOrnamentCategory.eu_shark_fin: 
				prefab.transform.parent = m_objChest.transform ;
				break;
			
			case EuOrnamentCategory.eu_plumed_hat:
			case EuOrnamentCategory.eu_hair:
				prefab.transform.parent = m_objHead.transform ;
				break;
				
			case EuOrnamentCategory.eu_frog_feets: 
			{
				Transform trsLeftFrog = prefab.transform;
				Transform trsRightFrog = prefab.transform.FindChild("frog");
			
				trsLeftFrog.parent = m_objLeftFoot.transform;
				if(curRoler==EuRoler.eu_roler_refrigerator)
				{
					trsLeftFrog.localPosition = new Vector3(-0.463f,-0.465f,0.613f);
					trsLeftFrog.localEulerAngles = new Vector3(0,353.221f,0);
					trsLeftFrog.localScale = new Vector3(0.8f,0.8f,0.8f);
				}
				else if(curRoler==EuRoler.eu_roler_alpaca)
				{
					trsLeftFrog.localPosition = new Vector3(0,0.08f,0);
					trsLeftFrog.localEulerAngles = new Vector3(270,90,0);
					trsLeftFrog.localScale = new Vector3(scale,scale, scale);			
				}
				else if (curRoler == EuRoler.eu_roler_man) {
			
					trsLeftFrog.localPosition = new Vector3(-0.2f ,-0.018f , 0.01f);
					trsLeftFrog.localEulerAngles = new Vector3(330,90,0);
					trsLeftFrog.localScale = new Vector3(1.0f, 1.5f , 1.0f);
				}
				else  if(curRoler == EuRoler.eu_roler_boy) {
					trsLeftFrog.localPosition = new Vector3(-0.087f,0.024f , 0.014f);
					trsLeftFrog.localEulerAngles = new Vector3(330,90,0);
					trsLeftFrog.localScale = new Vector3(1.0f, 1.0f ,1.0f);
				}
				else if(curRoler == EuRoler.eu_roler_oldman) {
					trsLeftFrog.localPosition = new Vector3(-0.006f,0.023f ,0.0015f);
					trsLeftFrog.localEulerAngles = new Vector3(330.1558f,92,359);
					trsLeftFrog.localScale = new Vector3(1.2f ,1.5f ,1.2f);
				}
				else {
					trsLeftFrog.localPosition = new Vector3(-0.08f , 0.02f , -0.03F);
					trsLeftFrog.localEulerAngles = new Vector3(330,90,0);
					trsLeftFrog.localScale = new Vector3(1.0f ,1.0f ,1.0f);
				}
				
				if (trsRightFrog != null) {
					trsRightFrog.parent = null;
					trsRightFrog.parent = m_objRightFoot.transform;
					if(curRoler==EuRoler.eu_roler_refrigerator)
					{
						trsRightFrog.localPosition = new Vector3(0.125f,-0.445f,0.665f);
						trsRightFrog.localEulerAngles = new Vector3(0,353.22f,0);
						trsRightFrog.localScale = new Vector3(0.8f,0.8f,0.8f);
						
					}
					else if(curRoler == EuRoler.eu_roler_alpaca)
					{
						trsRightFrog.localPosition = new Vector3(0,-0.08f,0);
						trsRightFrog.localEulerAngles = new Vector3(90,90,0);
						trsRightFrog.localScale = new Vector3(0.6f,0.6f,0.6f);
					}
					else if(curRoler == EuRoler.eu_roler_man)
					{
						trsRightFrog.localPosition = new Vector3(0.18f,0.08f,-0.01f);
						trsRightFrog.localEulerAngles = new Vector3(11.65f,270,0);
						trsRightFrog.localScale = new Vector3(1.0f,1.5f,1.0f);
						
					}
					else if(curRoler == EuRoler.eu_roler_boy)
					{
						trsRightFrog.localPosition = new Vector3(0.1043609f,-0.00197887f , -0.002047468f);
						trsRightFrog.localEulerAngles = new Vector3(30,270,181f);
						trsRightFrog.localScale = new Vector3(1.0f,1.0f,1.0f);
					}
					else if(curRoler == EuRoler.eu_roler_oldman)
					{
						trsRightFrog.localPosition = new Vector3(-0.002f,0.026f , 0.003f);
						trsRightFrog.localEulerAngles = new Vector3(21,270,0);
						trsRightFrog.localScale = new Vector3(1.2f,1.5f,1.2f);
					}
					else
					{
						trsRightFrog.localPosition = new Vector3(0.08f , -0.024f , 0.04F);
						trsRightFrog.localEulerAngles = new Vector3(30,270,180f);
						trsRightFrog.localScale = new Vector3(1.0f,1.0f,1.0f);
					}
					
				}
			}return; 

			case EuOrnamentCategory.eu_gold_bag: 
				prefab.transform.parent = m_objBack.transform;
				break;
				
			default :
				prefab.transform.parent = m_objBack.transform;
				break;
		}

		prefab.transform.localPosition = pos;
		prefab.transform.localEulerAngles = euler;
		prefab.transform.localScale = new Vector3(scale , scale ,scale);

	}

	/// <summary>
	/// Variant with one frog-feet offset for every role, and wings and fins on the back instead of
	/// the head or chest. The right frog takes the left foot's local scale before it is moved.
	/// </summary>
	public void  AddOrnamentToRoler_2( GameObject prefab , Vector3 pos , float scale , Vector3 euler) {
		
		EuOrnamentCategory type =  (EuOrnamentCategory)(SelectUI.m_iSelectDecorationIndex);
		prefab.transform.forward = transform.forward;
		switch (type) {
		case EuOrnamentCategory.eu_demon_wings:
			prefab.transform.parent = m_objBack.transform ;
			break;	
			
		case EuOrnamentCategory.eu_shark_fin: 
			prefab.transform.parent = m_objBack.transform ;
			break;
			
		case EuOrnamentCategory.eu_plumed_hat:
		case EuOrnamentCategory.eu_hair:
			prefab.transform.parent = m_objHead.transform ;
			break;
			
		case EuOrnamentCategory.eu_frog_feets: 
		{
			Transform trsLeftFrog = prefab.transform;
			
			trsLeftFrog.parent = m_objLeftFoot.transform;
			
			trsLeftFrog.localPosition = new Vector3(-0.085f,-0.107f,-0.014f);
			trsLeftFrog.localEulerAngles = new  Vector3(330.156f , 92.01f , 358.656f);
			
			Transform trsRightFrog = prefab.transform.FindChild("frog");
			if (trsRightFrog != null) {
				trsRightFrog.localScale = trsLeftFrog.localScale;
				trsRightFrog.parent = null;
				trsRightFrog.parent = m_objRightFoot.transform;
				
				trsRightFrog.localPosition = new Vector3(0.078f ,0.088f , 0.003f);
				trsRightFrog.localEulerAngles = new Vector3(29.844f , 270f ,181.344f);
			}
			
		}return; 
			
		case EuOrnamentCategory.eu_gold_bag: 
			prefab.transform.parent = m_objBack.transform;
			break;
			
		default :
			prefab.transform.parent = m_objBack.transform;
			break;
		}
		
		prefab.transform.localPosition = pos;
		prefab.transform.localEulerAngles = euler;
		prefab.transform.localScale = new Vector3(scale , scale ,scale);
		
	}
	
	void OnEnable() {
		// In the start scene the idle clip plays when the object is enabled and stops when it is
		// disabled.
		if (Application.loadedLevelName.Equals (CommonData.START_SCENE_NAME)) {

				this.animation.Play ("idle");
		}

	}

	void OnDisable() {
		if (Application.loadedLevelName.Equals (CommonData.START_SCENE_NAME)) {
			this.animation.Stop ("idle");
		}
	}

	public void HideRoler() {
		// Hides the model by disabling its renderer; animations keep running.
		m_oRenderRoler.enabled = false;
	}
}
