/*
 * Runs the 3D evolution scene. Other code stores the evolving card, the target cards and the
 * before-evolution values in static fields before this scene loads. Awake freezes scaled time and
 * makes sure a SceneChanger exists. Start then hands control to a state updater that Update drives
 * every frame. The first state fades out the music behind a screen sprite. The 3D state restores
 * time, textures and dresses up to five horse models through one shared EvolutionHorsePalette,
 * spawns effects and plays music. After a timeout or a click it passes the stored values to
 * Evolution2DSceneController and changes scene.
 */
using UnityEngine;
using System.Collections.Generic;

public class EvolutionSceneController : MonoBehaviour
{
    /// <summary>
    /// Slots beyond the number of target cards are hidden. Slots from index 4 up are the ones
    /// ShowSecondSceneHorse toggles.
    /// </summary>
    public EvolutionHorseModel[]	HorseObject = new EvolutionHorseModel[5];
	/// <summary>
	/// SetEffects reads fixed indices 0 through 27, so the serialized array must hold at least 28
	/// prefabs in that order.
	/// </summary>
	public GameObject[]			EffectPrefab = new GameObject[12];
	/// <summary>
	/// These objects serve as parents for effects in SetEffects, so those effects follow them.
	/// </summary>
	public GameObject GameObjectA_Pos_Rot;
	public GameObject GameObjectA_BoneR_upneck;
	public GameObject GameObjectA_BoneR_face;
	public GameObject GameObjectA_BoneR_r_upleg;
	public GameObject GameObjectA_BoneR_r_lowleg;
	public GameObject GameObjectA_BoneR_l_upleg;
	public GameObject GameObjectA_BoneR_l_lowleg;
	
	public UISprite ScreenSprite;
    
	/// <summary>
	/// The same instance is re-initialized for each horse in SetHorseTexture just before that
	/// horse's SetTexture call.
	/// </summary>
	protected EvolutionHorsePalette paletteInfo = new EvolutionHorsePalette();
    protected State.StateUpdater<EvolutionSceneController> stateUpdater = new State.StateUpdater<EvolutionSceneController>();
    
    /// <summary>
    /// These fields are static so that values set before the scene loads are still there when this
    /// controller starts. OnDestroy clears the card and ability references.
    /// </summary>
    protected static UserHorseCard evolutionCard;
    protected static List<UserHorseCard> targetCards = null;
	public static void SetTargetHorses(List<UserHorseCard> targetHorses)
	{
		targetCards = targetHorses;
	}
    
    /// <summary>
    /// Passed on unchanged to Evolution2DSceneController.Setup, together with the other
    /// before-evolution values.
    /// </summary>
    protected static int beforeRarity;

    protected static string beforeImageName;

    protected static int beforeTurfStrength;
    protected static int beforeDartStrength;

    protected static HorseAbility newAbility;
	
	public static void SetEvolutionHorse(UserHorseCard targetHorse, string beforeImageNameValue, int beforeRarityValue, int beforeTurfStrengthValue,int beforeDartStrengthValue, HorseAbility newAbilityValue)
	{
        beforeRarity = beforeRarityValue;

        beforeImageName = beforeImageNameValue;

		evolutionCard = targetHorse;
        
        beforeTurfStrength = beforeTurfStrengthValue;
        beforeDartStrength = beforeDartStrengthValue;
        
        newAbility = newAbilityValue;
	}

	void Awake()
	{
        // StateScene3D later calls SceneChanger.ChangeScene, so one is created from its prefab if
        // none exists.
        if( SingletonMonoBehaviour<SceneChanger>.Instance == null ){
            GameObject go = GameObjectUtility.Instantiate( "Prefab/SceneChanger" );
            go.name = "SceneChanger";
        }

        // Scaled time stays frozen until StateScene3D.enter sets it back to 1, which is why the
        // fade state counts with NoTimeScaledTimer.
        Time.timeScale = 0;
	}

    // Use this for initialization
    void Start()
    {

        // The fade state runs first and switches to the 3D state when its wait ends.
        stateUpdater.initialize(
            new StateWaitFadeOutBgm(new StateScene3D(beforeRarity))
        );        
    }
    
    // Update is called once per frame
    void Update ()
    {
    	stateUpdater.update(this);
 	}
	
	void OnDestroy()
	{
		targetCards = null;
		evolutionCard = null;
        newAbility = null;
	}

	public void SetHorseTexture()
	{
		int sceneheroHorseCardLength = (targetCards == null ? 0 : targetCards.Count);
		// A null card list counts as zero. For example, three cards give slots 0..2 textured and
		// shown with umaban 1..3, and slots 3..4 hidden.
		int horseLength = Mathf.Min(HorseObject.Length, sceneheroHorseCardLength);
		for (int i = 0; i < HorseObject.Length; ++i)
		{
			if (i < horseLength)
			{
				paletteInfo.Initialize((int)targetCards[i].HorseDataTableID, (i + 1));
				HorseObject[i].SetTexture(paletteInfo);
				HorseObject[i].SetActive(true);
			}
			else
			{
        		HorseObject[i].SetActive(false);
			}
		}
	}
    
    public void ShowSecondSceneHorse(bool isVisible)
    {
        // Only slots from index 4 upward are affected. A slot without a "CAccessoryManager" child
        // is skipped.
        for( int i=4; i < HorseObject.Length; ++i )
        {
            GameObject go = GameObjectUtility.Find(HorseObject[i].gameObject, "CAccessoryManager");
            if (go != null)
            {
                go.SetActive(isVisible);
            }
            
        }
        
        return;
    }

	public void	SetAccessory()
	{
		int heroHorseCardLength = (targetCards == null ? 0 : targetCards.Count);
	    int horseLength = Mathf.Min(HorseObject.Length, heroHorseCardLength);
		// Uses the same count as SetHorseTexture, so hidden slots get no accessory.
		for (int i = 0; i < horseLength; ++i)
		{
			HorseObject[i].SetAccessory((int)targetCards[i].HorseDataTableID);
		}
	}

    /// <summary>
    /// Setting the parent keeps the world pose, and the local values assigned afterwards then
    /// overwrite it, so pos, rot and scale end up relative to the parent. With a null parent they
    /// are world values. rot is in Euler degrees. A failed instantiation is skipped silently.
    /// </summary>
    protected void SettingEffect(GameObject prefab, GameObject parent, Vector3 pos, Vector3 rot, Vector3 scale)
    {
    	GameObject obj = GameObjectUtility.Instantiate(prefab);
        if (obj == null)
        {
        	return;
    	}
    
    	if (parent != null)
    	{
        	obj.transform.parent = parent.transform;
		}
		obj.transform.localPosition = pos;
		obj.transform.localRotation = Quaternion.Euler(rot);
		obj.transform.localScale = scale;
	}
   
    /// <summary>
    /// No references are kept, so each spawned effect lives until it destroys itself or the scene
    /// unloads. Prefab 8 is spawned under five bones and prefab 18 under two.
    /// </summary>
    public void SetEffects()
    {
		SettingEffect(EffectPrefab[0], null, Vector3.zero, Vector3.zero, Vector3.one);
		
		SettingEffect(EffectPrefab[1], null, new Vector3(0, 0.005f, 0), new Vector3(90, 0, 0), Vector3.one);
		
		SettingEffect(EffectPrefab[2], null, Vector3.zero, Vector3.zero, Vector3.one);
		
		SettingEffect(EffectPrefab[3], null,  new Vector3(0f,0.15f,0f), new Vector3(0f,0.518f,180f), new Vector3(1f,0.5f,1f));
		
		SettingEffect(EffectPrefab[4], null, new Vector3(0f,0.15f,-0.8f), Vector3.zero, Vector3.one);
		
		SettingEffect(EffectPrefab[5], null, new Vector3(0f,0.15f,-0.8f), Vector3.zero, Vector3.one);
		
		SettingEffect(EffectPrefab[6], GameObjectA_Pos_Rot, new Vector3(0f,0.13f,0.1f), new Vector3(-10, -180, 0), Vector3.one);

		SettingEffect(EffectPrefab[7], GameObjectA_BoneR_upneck, new Vector3(0f,0.04f, 0f), new Vector3(270,0,0), new Vector3(2.5f,0.5f, 1f));

		SettingEffect(EffectPrefab[8], GameObjectA_BoneR_face, new Vector3(-0.05f, -0.03f, 0f), Vector3.zero, new Vector3(2f,0.5f,0.5f));

		SettingEffect(EffectPrefab[8], GameObjectA_BoneR_r_upleg, new Vector3(-0.03f,0.0f, 0f), Vector3.zero, new Vector3(3f,0.5f, 0.5f));

		SettingEffect(EffectPrefab[8], GameObjectA_BoneR_r_lowleg, new Vector3(-0.02f,0.0f, 0f), Vector3.zero, new Vector3(2f,0.5f, 0.5f));
		
		SettingEffect(EffectPrefab[8], GameObjectA_BoneR_l_upleg, new Vector3(-0.03f,0.0f, 0f), Vector3.zero, new Vector3(2f,0.5f, 0.5f));

		SettingEffect(EffectPrefab[8], GameObjectA_BoneR_l_lowleg, new Vector3(-0.02f,0.0f, 0f), Vector3.zero, new Vector3(2f,0.5f, 0.5f));
		
		SettingEffect(EffectPrefab[9], GameObjectA_Pos_Rot, new Vector3(0f,0.13f,0.1f), new Vector3(-10, -180, 0), Vector3.one);

		SettingEffect(EffectPrefab[10], GameObjectA_Pos_Rot, new Vector3(0f,0.12f,0.183f), Vector3.zero, Vector3.one);

		SettingEffect(EffectPrefab[11], null, new Vector3(0f,0.15f, 5f), new Vector3(0f,180, 180), new Vector3(1f,0.5f, 1f));

		SettingEffect(EffectPrefab[12], null, new Vector3(0f,0f, 2f), Vector3.zero, Vector3.one);
		
		SettingEffect(EffectPrefab[13], null, new Vector3(0f,0f, 5f), Vector3.zero, Vector3.one);

    	SettingEffect(EffectPrefab[14], GameObjectA_Pos_Rot, new Vector3(0,0.13f, 0.2f), new Vector3(-10, -180, 0), Vector3.one);
    	
    	SettingEffect(EffectPrefab[15], null, new Vector3(0,0.1f, 0.47f), new Vector3(0f,0,0), Vector3.one);
    	
		SettingEffect(EffectPrefab[16], null, new Vector3(0f,0.15f,0f), new Vector3(0f,0.518f,180f), new Vector3(1f,0.5f,1f));

		SettingEffect(EffectPrefab[17], null, new Vector3(0,0.15f, 5f), new Vector3(0f,180, 180), new Vector3(1f,0.5f, 1f));

		SettingEffect(EffectPrefab[18], GameObjectA_BoneR_face, new Vector3(-0.05f,0.0f, 0f), new Vector3(-20.0f, 90.0f, 0.0f), new Vector3(1f,1f, 1f));
		SettingEffect(EffectPrefab[18], GameObjectA_BoneR_upneck, new Vector3(-0.05f,0.0f, 0f), new Vector3(20.0f, 90.0f, 0.0f), new Vector3(1f,1f, 1f));

		SettingEffect(EffectPrefab[19], GameObjectA_Pos_Rot, new Vector3(0f,0.15f,0.1f), new Vector3(0,180, 180), Vector3.one);

		SettingEffect(EffectPrefab[20], null, new Vector3(0f,0.15f, -0.1f), new Vector3(270,0,0), Vector3.one);
		SettingEffect(EffectPrefab[21], null, new Vector3(0f,0.15f, -0.1f), Vector3.zero, Vector3.one);
		SettingEffect(EffectPrefab[22], null, new Vector3(0f,0.15f, -0.1f), new Vector3(270,0,0), Vector3.one);
		SettingEffect(EffectPrefab[23], null, new Vector3(0f,0.15f, -0.1f), Vector3.zero, Vector3.one);
		SettingEffect(EffectPrefab[24], null, new Vector3(0f,0.15f, -0.1f), Vector3.zero, Vector3.one);

		SettingEffect(EffectPrefab[25], null, new Vector3(0,0.15f,0.1f), Vector3.zero, Vector3.one);

		SettingEffect(EffectPrefab[26], null, new Vector3(-0.05f,0.13f,0.75f), Vector3.zero, Vector3.one);

		SettingEffect(EffectPrefab[27], null, Vector3.zero, Vector3.zero, new Vector3(0.5f,1f,1f));

	}

	/// <summary>
	/// Both screen sprite methods do nothing when no sprite is assigned.
	/// </summary>
	public void SetVisibleScreenSprite(bool visible)
	{
		if(null != ScreenSprite)
		{
			ScreenSprite.gameObject.SetActive(visible);
		}
	}

	public void SetColorScreenSprite(Color color)
	{
		if(null != ScreenSprite)
		{
			ScreenSprite.color = color;
		}
	}    

    /// <summary>
    /// Covers the screen and fades the music out over one second, then hands over to the state it
    /// was built with. Scaled time is 0 here, so the countdown uses NoTimeScaledTimer.
    /// </summary>
    protected class StateWaitFadeOutBgm : State.State<EvolutionSceneController>
    {
        
        protected float waitSecond;
        
        protected State.State<EvolutionSceneController> nextState;
        
        protected NoTimeScaledTimer timer;
        
        protected const float fadeOutSecond = 1f;
		
        public StateWaitFadeOutBgm(State.State<EvolutionSceneController> nextStateValue)
        {
            nextState = nextStateValue;
        }
        
        public override void enter( EvolutionSceneController context)
        {
            context.SetVisibleScreenSprite(true);
            GRSPSoundPlayer.StopBGM(fadeOutSecond);
            
            waitSecond = fadeOutSecond;
            
            timer = new NoTimeScaledTimer();
        }
        
        public override void update(EvolutionSceneController context)
        {
            timer.update();
            
            // The check runs before the subtraction and requires a value below zero. With 0.5 s
            // deltas, for example, the wait goes 1, 0.5, 0, -0.5, and the switch happens on the
            // fourth update.
            if(waitSecond < 0f)
            {
                context.SetVisibleScreenSprite(false);
                setNext( nextState );
            }
            
            waitSecond -= timer.delta;
   
        }
                
    }

    /// <summary>
    /// Plays the 3D part of the scene and leaves for Evolution2DScene when its time is up or on a
    /// click.
    /// </summary>
    protected class StateScene3D : State.State<EvolutionSceneController>
    {
        
        protected float pastTime;
        protected float jumpTime;
        protected float secondSceneStartTime;
        
        protected bool isSecondHorseStart;
		
        protected const float screenWhiteStart = 6.5f;
        protected const float screenWhiteEnd = 7.4f;
        
        protected float targetRarity;
		
        public StateScene3D(int targetRarityValue)
        {
            targetRarity = targetRarityValue;
        }
        
        public override void enter( EvolutionSceneController context)
        {
            // Restores scaled time, so Time.deltaTime in update advances pastTime.
            Time.timeScale = 1;
            
			context.SetHorseTexture();
        	context.SetAccessory();
        	context.SetEffects();
        	context.ShowSecondSceneHorse(false);
        	
        	// More than five cards lengthen the scene to 16 s and use the second BGM; otherwise it
        	// lasts 7.5 s. With five or fewer cards, the jump and the second-scene horse reveal
        	// both pass 7.5 s on the same update.
        	if((targetCards != null) && (targetCards.Count > 5))
        	{
        		jumpTime = 16;
        		GRSPSoundPlayer.PlayBGM( GRSPSoundPlayer.BGM.GSP_HORSE_EVOLUTION2 );
        	}
        	else
        	{
        		jumpTime = 7.5f;
        		GRSPSoundPlayer.PlayBGM( GRSPSoundPlayer.BGM.GSP_HORSE_EVOLUTION1 );
        	}
        	
        	secondSceneStartTime = 7.5f;
        	
        	pastTime = 0;
        }

        public override void update(EvolutionSceneController context)
        {
            bool fadeFlag = false;
            
            // A left mouse press skips ahead, and the flag is forwarded to Setup so the 2D scene
            // knows it was skipped.
            if (Input.GetMouseButtonDown(0))
            {
                fadeFlag = true;
            }
            
            if((fadeFlag == true) || (pastTime > jumpTime))
            {
                // Setup must run before ChangeScene so the 2D scene can read the stored card and
                // before-evolution values.
                Evolution2DSceneController.Setup( EvolutionSceneController.evolutionCard, EvolutionSceneController.beforeImageName, EvolutionSceneController.beforeRarity, EvolutionSceneController.beforeTurfStrength,EvolutionSceneController.beforeDartStrength,EvolutionSceneController.newAbility ,fadeFlag);
                Time.timeScale = 1f;
				SceneChanger.ChangeScene("Evolution2DScene");
			}
            
            // The flag makes the reveal happen only once, on the first update after 7.5 s.
            if((isSecondHorseStart == false) && (pastTime > secondSceneStartTime))
            {
                context.ShowSecondSceneHorse(true);
                isSecondHorseStart = true;
            }
            
            pastTime += Time.deltaTime;
        }
        

        public override void exit(EvolutionSceneController context)
        {
        
        }
    }
    
}
