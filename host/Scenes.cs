// Stands in for the Unity player's scene and prefab files, which are not in this repo: a scene is the
// list of scripts it holds, a prefab path is the script its root holds. A script's unassigned
// public or [SerializeField] references are filled with blank placeholder objects (the missing scene art),
// shaped by the view table where the code looks up components or children on them. Missing images and
// sounds are blank Texture2D and AudioClip assets.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Host
{
	public static class Scenes
	{
		// Scene name (as SceneChanger.ChangeScene names it) -> the scripts of that scene. An item is
		//   "Script"                 a root object named Script holding it;
		//   "Object/Child:Script"    the script on that object (root "Object", child "Child"), e.g.
		//                            "UI Root:HomeScreen" names the root, "HomeScreen:UserInfoDraw" puts a
		//                            second script on HomeScreen's object, "HomeScreen/Telop:TelopData" a child;
		//   "Script.field=Other"     the field set to this scene's Other script (scene wiring), or else
		//                            to the value Other (a string, number, bool or enum name).
		// The scene's objects are built inactive, wired and filled, then made active in order.
		public static readonly Dictionary<string, string[]> Table = new Dictionary<string, string[]>
		{
			// the boot scene: the objects that stay from the first scene on (Program.Boot)
			{ "Boot", new[] { "CommonObject", "GRSPSoundPlayer" } },
			{ "Title", new[] { "Title" } },
			{ "title", new[] { "Title" } },
			{ "Download", new[] { "AssetDownloadController" } },
			{ "HomeScreen", new[] { "HomeScreen", "MainMove", "UserInfoDraw", "TelopData", "TelopData.TargetTelopKey=Home" } },
			{ "RaceMenu", new[] { "RaceMenu", "MainMove" } },
			{ "HiRaceList", new[] { "HiRaceListObject:HiRaceList", "MainMove" } },
			{ "TiRaceList", new[] { "TiRaceListObject:TiRaceList", "MainMove" } },
			{ "TitleRace", new[] { "TitleRaceObject:TitleRace", "MainMove" } },
			{ "TeRaceList", new[] { "TeRaceList", "TeamRace", "TeRaceList/RaceListDuplicate:RaceListDuplicate", "TeRaceList.RaceListData=RaceListDuplicate", "MainMove" } },
			{ "DrRaceList", new[] { "DrRaceList", "DrRaceList/RaceListDuplicate:RaceListDuplicate", "DrRaceList.RaceListData=RaceListDuplicate", "MainMove" } },
			{ "DreamRace", new[] { "DreamRace", "MainMove" } },
			{ "EvRaceList", new[] { "EvRaceList", "MainMove" } },
			{ "EventRace", new[] { "EventRace", "MainMove" } },
			{ "EvHorseList", new[] { "EvHorseList", "MainMove" } },
			{ "EvHorseConfirmation", new[] { "EvHorseConfirmation", "MainMove" } },
			{ "RaceHorseList", new[] { "DrawHorseCard", "MainMove" } },
			{ "FriendListHorse", new[] { "FriendListHorse" } },
			{ "Candidacy", new[] { "Candidacy", "CandidacyWindow" } },
			{ "AbilityFriend", new[] { "AbilityFriend", "AbilityFriendManager" } },
			// the race-preparation hub (RaceConnector.cs:150 ハブ画面へ戻る) and its アビリティセット, the friend-ability screen
			{ "WhipSelect", new[] { "AbilityList" } },
			{ "raceFrendInfo", new[] { "AbilityFriend", "AbilityFriendManager" } },
			{ "Race", new[] { "UI Root (2D):UIRoot", "UI Root (2D)/Panel:UIPanel", "Race" } },
			{ "OneDayRoulette", new[] { "OneDayRouletteMain" } },
			{ "Gatsha", new[] { "Gatsha", "MainMove" } },
			{ "GatshaProduction", new[] { "GatshaProduction" } },
			{ "ItemBox", new[] { "ItemBox", "MainMove" } },
			{ "Shop", new[] { "Shop", "MainMove", "MainMove.ShopData=Shop" } },
			{ "shop", new[] { "Shop", "MainMove", "MainMove.ShopData=Shop" } },
			{ "HorseBoxList", new[] { "HorseBoxList", "DrawHorseCard", "PopUpSortList", "MainMove" } },
			{ "HorseInformation", new[] { "HorseInformation", "MainMove" } },
			{ "MyBestHorse", new[] { "MyBestHorseList", "DirectoryList", "MainMove" } },
			{ "Strengthening1", new[] { "Strengthening1Object:Strengthening1", "MainMove" } },
			{ "Strengthening2", new[] { "Strengthening2", "PopUpSortList", "MainMove" } },
			{ "Strengthening4", new[] { "Strengthening1Object:Strengthening1", "StrengtheningProduction:Strengthening4", "Strengthening4.MyObj=Strengthening1", "MainMove" } },
			{ "HorseEvolution1", new[] { "HorseEvolution1", "MainMove" } },
			{ "Evolution3DScene", new[] { "EvolutionSceneController" } },
			{ "Evolution2DScene", new[] { "Evolution2DSceneController" } },
			{ "Friend", new[] { "Friend", "MainMove" } },
			// loaded additively over Friend (Friend.cs:243)
			{ "FriendData", new[] { "FriendData" } },
			{ "TestTitle", new[] { "TestTitleMain" } },
			{ "TestNetwork", new[] { "TestNetworkMain" } },
			{ "TestUIMain", new[] { "TestUIMain", "TestUIMain/TextInput:TextInputController", "TextInputController.eventReceiver=TestUIMain" } },
			{ "UISpriteColorChanger", new[] { "UISpriteColorChanger", "UISpriteColorChanger:UISprite" } },
			// Named by the code, but their scripts are not in the first commit (README "Scenes not here"):
			// TeFriend, DrFriend, FriendRequest, RaceComment, GallopCh,
			// FriendSearch, Invitation, AfterRace.
		};

		// Prefab path -> the script its root holds, where the last part of the path is not the script's name.
		static readonly Dictionary<string, string> prefabTable = new Dictionary<string, string>
		{
			{ "Prefab/Flash_Circle", "CardFlashController" },
			{ "Prefab/Flash_Square", "CardFlashController" },
			{ "Prefab/WinFive/WinFiveAccumulationList", "WinFiveAccumulationController" },
			{ "Prefab/WinFive/TrophyPerformance", "TrophyPerformanceController" },
			{ "Prefab/RaceUI/ResultCardController1", "ResultCardController" },
			{ "Prefab/RaceUI/ResultCardController2", "ResultCardController" },
			{ "Prefab/RaceUI/Portrait/RaceTitle", "RaceTitleController" },
			{ "Prefab/RaceUI/Landscape/RaceTitle", "RaceTitleController" },
			{ "Prefab/Model/uma_race", "RegistTargetObject" },
			{ "Prefab/Model/uma_event", "RegistTargetObject" },
			{ "Prefab/Model/gsp_jky_otoko_race", "ModelObjectForJockey" },
			{ "Prefab/Model/gsp_jky_otoko_event", "ModelObjectForJockey" },
			{ "Prefab/Model/gsp_jky_onna_race", "ModelObjectForJockey" },
			{ "Prefab/Model/gsp_jky_onna_event", "ModelObjectForJockey" },
			{ "Prefab/Model/gsp_jky_oyaji_race", "ModelObjectForJockey" },
			{ "Prefab/Model/gsp_jky_oyaji_event", "ModelObjectForJockey" },
		};

		// Prefab fields set in the inspector ("Script.field") -> the script the prefab's root holds.
		static readonly Dictionary<string, string> prefabFields = new Dictionary<string, string>
		{
			{ "CommonObject.CommonDialog", "CommonDialogController" },
			{ "CommonObject.TutorialDialog", "TutorialDialogController" },
			{ "CommonObject.Highlight", "HighlightController" },
			{ "CommonObject.WaitingPrefab", "WaitingScreenController" },
			{ "CommonObject.FadeScreenPrefab", "FadeScreenController" },
			{ "CommonObject.MenuModeAtlasSetterPrefab", "AtlasSetter" },
			{ "CommonDialogController.ButtonPrefab", "CommonDialogButtonController" },
			{ "OneDayRouletteMain.GetBonusDialogPrefab", "GetBonusDialogController" },
			{ "OneDayRouletteMain.GetRareGatshaSaleDialogPrefab", "GetBonusDialogController" },
			{ "OneDayRouletteMain.OpenOneDayRaceDialogPrefab", "GetBonusDialogController" },
			{ "BonusWindowController.BonusItemPrefab", "BonusWindowItemController" },
		};

		// Views: what a scene holds on a placeholder ("Script.field"; each element of an array field too,
		// and "Script.field[i]" the i-th only)
		// or on a prefab (its path) beyond a blank object: the components and children that the code looks
		// up and the values that a scene sets, nothing more. An item is
		//   "Type"                    a component on the placeholder (a game script is filled in turn);
		//   "Child/Path:Type"         a component on a child (the children are made as needed);
		//   "[Child/Path:]Type.member=value"  a value set on that component (added if missing); a value
		//                             "@Child/Path" is the object at that path (a reference the prefab sets;
		//                             "@" the object itself);
		//                             a tween is disabled when added: its "enabled=true" comes last;
		//                             Type GameObject sets the object's own name, or active=false, or
		//                             parent=<path below the script's object> (the scene's parent object);
		//                             Renderer.materials=n gives a renderer n blank materials.
		// A game script's field two scripts deep, which the host leaves empty, is made when it is named here.
		// Others add their screens' entries here, e.g.
		//   { "Script.template", new[] { "UISprite.spriteName=icon", "Name:UILabel", "GameObject.active=false" } },
		public static readonly Dictionary<string, string[]> Views = new Dictionary<string, string[]>
		{
			{ "Result.spriteRank", new[] { "UISprite.spriteName=result_rank01" } },
			// a title's last race won: the clear panel (shown by RaceTitleClear.Setup) plays, then the plate shows and plays
			// (Result.OnFinishRaceTitleClearEffect, OnFinishPlateEffect); the title's name is on the plate
			{ "UIRaceTitleClear.Root", new[] { "GameObject.active=false", "TweenScale.callWhenFinished=OnFinishRaceTitleClearEffect", "TweenScale.enabled=true" } },
			{ "UIPlate.Root", new[] { "GameObject.active=false", "TweenScale.callWhenFinished=OnFinishPlateEffect", "TweenScale.enabled=true" } },
			{ "UIPlate.Text", new[] { "GameObject.parent=PlateRoot" } },
			{ "Prefab/RaceUI/ResultRankAll", new[] { "ResultRankAll.TransitionObject=@resultManager" } },
			{ "RideGrade.gradeAbility", new[] { "TweenPosition.callWhenFinished=OnFinishTweenPositionGradeAbility", "TweenPosition.enabled=true" } },
			{ "GradeItem.Contexts[0]", new[] { "GameObject.active=false", "TweenScale.callWhenFinished=OnFinishAnimation_Start", "TweenScale.enabled=true" } },
			{ "GradeItem.Contexts[1]", new[] { "GameObject.active=false", "TweenScale.callWhenFinished=OnFinishAnimation_Itidori", "TweenScale.enabled=true" } },
			{ "GradeItem.Contexts[2]", new[] { "GameObject.active=false", "TweenScale.callWhenFinished=OnFinishAnimation_Sikake", "TweenScale.enabled=true" } },
			{ "GradeItem.Contexts[3]", new[] { "GameObject.active=false", "TweenScale.callWhenFinished=OnFinishAnimation_Spart", "TweenScale.enabled=true" } },
			{ "GradePoints.pointSprite", new[] { "UISprite.spriteName=grade_num00" } },
			{ "GradeItem.RankSprite", new[] { "UISprite.spriteName=grade_rank0" } },
			{ "ResultRankAll.paceSprite", new[] { "UISprite.spriteName=pace1" } },
			{ "ResultCardController.RankIconSprite", new[] { "UISprite.spriteName=rank01" } },
			{ "RaceSpart.spriteArray", new[] { "UISprite.spriteName=race_whip1" } },
			{ "RegistTargetObject.parts", new[] { "ModelObject", "BoneR_face:Transform" } },
			{ "Prefab/Model/gsp_jky_otoko_race", new[] { "ctrl_l_arm:Transform", "ctrl_r_arm:Transform" } },
			{ "Prefab/Model/gsp_jky_otoko_event", new[] { "ctrl_l_arm:Transform", "ctrl_r_arm:Transform" } },
			{ "Prefab/Model/gsp_jky_onna_race", new[] { "ctrl_l_arm:Transform", "ctrl_r_arm:Transform" } },
			{ "Prefab/Model/gsp_jky_onna_event", new[] { "ctrl_l_arm:Transform", "ctrl_r_arm:Transform" } },
			{ "Prefab/Model/gsp_jky_oyaji_race", new[] { "ctrl_l_arm:Transform", "ctrl_r_arm:Transform" } },
			{ "Prefab/Model/gsp_jky_oyaji_event", new[] { "ctrl_l_arm:Transform", "ctrl_r_arm:Transform" } },
			// race lists to the entry table
			{ "Remuneration.flashPrefab", new[] { "CardFlashController" } },
			// the flash's sprite animation plays once, then the flash reports its end
			{ "CardFlashController.TargetAnimation", new[] { "UISpriteAnimation.loop=false" } },
			// its card flash reports to the list (Remuneration.cs:75)
			{ "HiRaceList.copy", new[] { "Remuneration", "Remuneration.SetObj=@.." } },
			// the won card turns in, then flashes (HiRaceList.CardDrapEffect)
			{ "Remuneration.TScale", new[] { "TweenScale.callWhenFinished=CardDrapEffect", "TweenScale.eventReceiver=@../.." } },
			{ "TiRaceList.copy", new[] { "Remuneration" } },
			{ "TeRaceList.copy", new[] { "Remuneration" } },
			{ "DrRaceList.copy", new[] { "Remuneration" } },
			{ "RaceListDuplicate.copy", new[] { "InRaceCheck", "Remuneration" } },
			{ "CandidacyWindow.spriteWhip", new[] { "UISprite.spriteName=090060001" } },
			{ "CandidacyWindow.headerParent", new[] { "RaceCardTitleController" } },
			// the field's cards (up to 18), slid away before AbilityFriend
			{ "Candidacy.TransitionObject", new[] { "Card01:RaceCardController", "Card02:RaceCardController", "Card03:RaceCardController", "Card04:RaceCardController", "Card05:RaceCardController", "Card06:RaceCardController", "Card07:RaceCardController", "Card08:RaceCardController", "Card09:RaceCardController", "Card10:RaceCardController", "Card11:RaceCardController", "Card12:RaceCardController", "Card13:RaceCardController", "Card14:RaceCardController", "Card15:RaceCardController", "Card16:RaceCardController", "Card17:RaceCardController", "Card18:RaceCardController" } },
			{ "TitleRace.CopyObj", new[] { "SetDataID", "AttachmentLabel", "Plate:UITexture" } },
			{ "TitleRace.TargetObject", new[] { "TweenPosition" } },
			{ "TiRaceList.TargetObject", new[] { "TweenPosition" } },
			{ "FriendListHorse.copy", new[] { "FriendAndHorseBar" } },
			// the scene's background sprite, which the dream race's list recolours (FriendListHorse_Fr.cs:38)
			{ "FriendListHorse.parent", new[] { "Sprite (BG):UISprite" } },
			{ "AbilityFriend.FriendListBar", new[] { "FriendDataBar" } },
			{ "AbilityFriend.headerParent", new[] { "RaceCardTitleController" } },
			// the chosen friend's frame, shown on the row tapped
			{ "AbilityFriendManager.SpriteFrame", new[] { "GameObject.active=false" } },
			{ "Umaban.Sprite", new[] { "UISprite.spriteName=waku_1" } },
			// Title's agreement text is in its dialog, which OnAgree hides
			{ "Title.AgreementLabel", new[] { "GameObject.parent=AgreementDialog" } },
			// the name dialog's invitation-code caption, which a pending version hides (InputDialog.SetInputDialog)
			{ "InputDialog.InvitationLabel", new[] { "UILabel.text=招待コード" } },
			// the lists' heart shop (Shop in heart-stock mode), shown when a race is refused and the player buys
			// (a Shop that hides its own object when it closes, Shop.MyObjActiveSet; the list's shop root starts hidden)
			{ "HiRaceList.ShopPrefab", new[] { "GameObject.active=false" } },
			{ "TiRaceList.ShopPrefab", new[] { "GameObject.active=false" } },
			{ "EvRaceList.shopRoot", new[] { "GameObject.active=false" } },
			{ "HiRaceList.PurchasObjectcopy", new[] { "Shop", "Shop.MyObjActiveSet=@", "GameObject.active=false" } },
			{ "TiRaceList.PurchasObjectcopy", new[] { "Shop", "Shop.MyObjActiveSet=@", "GameObject.active=false" } },
			{ "TeRaceList.PurchasObjectcopy", new[] { "Shop", "Shop.MyObjActiveSet=@", "GameObject.active=false" } },
			{ "DrRaceList.PurchasObjectcopy", new[] { "Shop", "Shop.MyObjActiveSet=@", "GameObject.active=false" } },
			{ "EvRaceList.purchaseObjectPrefab", new[] { "Shop", "Shop.MyObjActiveSet=@", "GameObject.active=false" } },
			{ "Strengthening2.copy_throw", new[] { "CardDataReference" } },
			{ "DreamRace.SubTitleObjectcopy", new[] { "CommendationShield" } },
			{ "DreamRace.FoundationObjectcopy", new[] { "CommendationShield" } },
			{ "DreamRace.CommendationShieldcopy", new[] { "CommendationShield" } },
			// a won dream race's medal: hidden until DreamRace.Start shows it on the shield; its move ends in the clear dialog
			// (DreamRace.DialogData; the jockey medal, its copy, moves with no call: DreamRace.cs:247)
			{ "DreamRace.TagetObj", new[] { "GameObject.active=false", "TweenPosition.callWhenFinished=DialogData", "TweenPosition.enabled=true" } },
			// the list slides in, then shows the race's card (HiRaceList.TestEffect1)
			{ "HiRaceList.TargetObject", new[] { "TweenPosition", "TweenPosition.callWhenFinished=TestEffect1", "TweenPosition.enabled=true" } },
			{ "Prefab/GameUI/Dialog/RaceUseConfirmationDialog", new[] { "Message:UILabel.text=ハートが足りません。回復アイテムを使いますか？" } },
			{ "Prefab/GameUI/Dialog/RaceBuyConfirmationDialog", new[] { "Message:UILabel.text=ハートが足りません。ショップで購入しますか？" } },
			// the news ticker: its label scrolls over and over by a TweenPosition (TelopData.cs:38)
			{ "TelopData.Telop", new[] { "TweenPosition.style=Loop", "TweenPosition.enabled=true" } },
			// Friend: each list's first row is a FriendDataBar in its list; the friend-list tab's label
			{ "Friend.FriendListBar", new[] { "GameObject.parent=FriendList", "FriendDataBar" } },
			{ "Friend.PendingListBar", new[] { "GameObject.parent=PendingList", "FriendDataBar" } },
			{ "Friend.UnapprovedListBar", new[] { "GameObject.parent=UnapprovedList", "FriendDataBar" } },
			{ "Friend.FriendListLabel", new[] { "UILabel.text=フレンドリスト" } },
			{ "Shop.CoinNumObj", new[] { "UIButtonMessage", "Label:UILabel" } },
			{ "Shop.InstantiateGRCoinBuyObj", new[] { "BuyGRCoin" } },
			{ "Shop.PulldownAnim", new[] { "TweenPosition" } },
			// test scenes: the model prefabs that a tester drags onto the inspector
			{ "TestPaletteChangeMain.PrefabObject", new[] { "ModelObject", "MeshRenderer.material=jky_body004" } },
			{ "TestWaiting.controller", new[] { "ScreenObjects0:UILabel.text=Waiting", "ScreenObjects1:UILabel.text=Connecting",
				"ScreenObjects2:UILabel.text=RaceConnecting", "ScreenObjects3:UILabel.text=DataDownload" } },
			{ "TestMotionMain.TargetPrefabModel", new[] { "ModelObject", "Animation.clips=rhb01_r_normalrun,rhb02_l_normalrun,rhb09_stand01,rhb10_stand02" } },
			{ "DrawHorseCard.copy", new[] { "CardDataReference", "BoxCollider", "Background:UISprite" } },
			// cards: box, strengthening, evolution
			{ "Strengthening2.copy", new[] { "CardDataReference" } },
			{ "Strengthening1.copyobj", new[] { "MaterialCard" } },
			// the extra material's effect sits in its text, which the tutorial hides (Strengthening1.cs:286)
			{ "Strengthening1.ExtraSelectEff", new[] { "GameObject.parent=ExtraSelectText" } },
			{ "MaterialCard.PosStart", new[] { "TweenPosition.callWhenFinished=StartPositionMove", "TweenPosition.enabled=true" } },
			{ "MaterialCard.PosMove", new[] { "TweenPosition.callWhenFinished=StartPositionEnd" } },
			{ "Strengthening4.HorceTex", new[] { "GameObject.active=false", "TweenScale.callWhenFinished=StrengtheningAfter", "TweenScale.enabled=true" } },
			{ "HorseEvolution1.HorsePanel", new[] { "HorseInfoPanel" } },
			// the evolve button, whose collider a refused evolution turns off (HorseEvolution1.cs:128)
			{ "HorseEvolution1.Buttom", new[] { "BoxCollider", "UIButtonMessage.functionName=Evolution", "UIButtonMessage.target=@.." } },
			// the 2D scene's OK button: a dialog button with no dialog (Initialize(null, ...)); its click closes the scene
			{ "Evolution2DSceneController.ButtonOK", new[] { "UIButtonMessage.functionName=Close", "UIButtonMessage.target=@.." } },
			{ "EvolutionHorseModel.HorseBodyObject", new[] { "Renderer.materials=8" } },
			{ "EvolutionHorseModel.HorseTailObject", new[] { "Renderer.materials=4" } },
			// the WIN5 score after a race slides in, then counts its points (WinFiveScore.EndSlide)
			{ "Prefab/WinFive/WinFiveScore", new[] { "TweenPosition.callWhenFinished=EndSlide", "TweenPosition.enabled=true" } },
			// the WIN5 record opens on the week tab: the month and year tabs' on-buttons start hidden (WinFiveResult.Start)
			{ "WinFiveResult.onButtonArray[1]", new[] { "GameObject.active=false" } },
			{ "WinFiveResult.onButtonArray[2]", new[] { "GameObject.active=false" } },
			// the race menu's buttons start hidden; RaceMenu shows those open to the player (RaceMenu.cs:61-79)
			{ "RaceMenu.RaceMenuObj", new[] { "GameObject.active=false", "UIButtonMessage.target=@.." } },
			{ "RaceMenu.RaceMenuObj[0]", new[] { "UIButtonMessage.functionName=NextOneDay" } },
			{ "RaceMenu.RaceMenuObj[1]", new[] { "UIButtonMessage.functionName=NextHistory" } },
			{ "RaceMenu.RaceMenuObj[2]", new[] { "UIButtonMessage.functionName=NextTitle" } },
			{ "RaceMenu.RaceMenuObj[3]", new[] { "UIButtonMessage.functionName=NextTeam" } },
			{ "RaceMenu.RaceMenuObj[4]", new[] { "UIButtonMessage.functionName=NextArima" } },
			{ "RaceMenu.RaceMenuObj[5]", new[] { "UIButtonMessage.functionName=NextEvent" } },
			// a team or dream list's race button, shown once every slot is filled (RaceListDuplicate.cs:216-246)
			{ "RaceListDuplicate.Button", new[] { "UIButtonMessage.functionName=NextRace", "UIButtonMessage.target=@../../.." } },
			// the roulette's start button: shown with its sprite, its collider off while it cannot be pressed (OneDayRouletteMain.SetStartButtonType)
			{ "OneDayRouletteMain.StartButtonCollider", new[] { "GameObject.parent=StartButtonSprite", "UIButtonMessage.functionName=OnPushStart", "UIButtonMessage.target=@../.." } },
			// the week tab's five race rows (deeper than the host fills unless named here)
			{ "WinFiveWeekController.infomationArray", new[] { "WinFiveRaceInfomation", "raceNumberLabel:UILabel", "pointLabel:UILabel", "nextTrophyPointLabel:UILabel",
				"WinFiveRaceInfomation.raceNumberLabel=@raceNumberLabel", "WinFiveRaceInfomation.pointLabel=@pointLabel", "WinFiveRaceInfomation.nextTrophyPointLabel=@nextTrophyPointLabel" } },
		};

		// Arrays whose size the scene sets ("Script.field" -> length), where the script's initializer or the
		// default few placeholders fall short of the indices that the code reads.
		static readonly Dictionary<string, int> arraySizes = new Dictionary<string, int>
		{
			{ "EvolutionSceneController.EffectPrefab", 28 },
			{ "PopUpSortList.SortSprite", 12 },
			// WinFive: five races a week (EvRaceList.cs:233), a field of up to 12 horses (WinFiveCommonTable.ENTRY_MAX)
			{ "EvRaceList.plateArray", 5 },
			{ "EvRaceList.plateButtonSpriteArray", 5 },
			{ "EvHorseList.plateArray", 12 },
			{ "WinFiveWeekController.infomationArray", 5 },
		};

		const int ArrayPlaceholders = 10;

		// Row templates ("Script.field") -> the script's fields that are views on the template, which the
		// script writes a row's values onto before it instantiates the template, so each row keeps its own.
		static readonly Dictionary<string, string> rowTemplates = new Dictionary<string, string>
		{
			{ "HiRaceList.copy", "RemunerationSpr Difficulty ReceName RaceInfo HorseInfo RaceButton CourseInfoData" },
			{ "TiRaceList.copy", "RemunerationSpr RaceName RaceInfo HorseInfo Difficulty RaceButton CourseInfoData" },
			{ "RaceListDuplicate.copy", "HorseTex Difficulty RemunerationSpr CardFram RaceName Conditions RaceInfo HorseName Rera HorceLv Button CourseInfoData" },
		};

		// Fields that a scene leaves unassigned: the game's own code fills them (Initialize), or another
		// scene's wiring sets them.
		static readonly HashSet<string> unassigned = new HashSet<string>
		{
			"CommonObject.DebugWindow", "CommonObject.WWWObject", "CommonObject.Payment",
			"CommonObject.PushNotification", "CommonObject.AssertWindow",
			// set only in the Shop scene, to that scene's Shop (MainMove.cs:134)
			"MainMove.ShopData",
			// loaded from its prefab, which then gets the race core (InRaceUI.cs:158)
			"InRaceUI.startScene",
		};

		// Asset folders of missing art that is not a prefab: sounds are AudioClips; prefabs and models are
		// GameObjects; any other untyped load (Images/, Texture/, 06card/, ...) is an image, a Texture2D.
		static readonly string[] soundFolders = { "Sound" };
		static readonly string[] prefabFolders = { "Prefab/", "Model/", "Stage_" };
		static readonly string[] materialFolders = { "Material/" };

		static Assembly Game { get { return typeof(Assertion).Assembly; } }

		public static Type Script(string name)
		{
			Type type = Game.GetType(name);
			return type != null && typeof(MonoBehaviour).IsAssignableFrom(type) ? type : null;
		}

		// Engine.SceneLoader: builds the named scene's scripts.
		public static bool Load(string name)
		{
			string[] items;
			if (!Table.TryGetValue(name, out items))
			{
				// a test scene holds the one script it is named after (TestDataTable, TestModelMain, ...)
				if (Script(name) == null)
				{
					return false;
				}
				items = new[] { name };
			}
			var roots = new List<GameObject>();
			var scripts = new List<Component>();
			foreach (string item in items.Where(i => !i.Contains("=")))
			{
				int colon = item.LastIndexOf(':');
				string script = item.Substring(colon + 1);
				string path = colon < 0 ? script : item.Substring(0, colon);
				Type type = Script(script) ?? TypeOf(script);
				if (type == null)
				{
					Debug.LogError("scene " + name + ": script " + script + " is not in the build");
					continue;
				}
				string rootName = path.Split('/')[0];
				GameObject root = roots.FirstOrDefault(r => r.name == rootName);
				if (root == null)
				{
					root = new GameObject(rootName);
					root.SetActive(false);
					roots.Add(root);
				}
				scripts.Add(At(root, path.Substring(rootName.Length).Trim('/')).AddComponent(type));
			}
			foreach (string item in items.Where(i => i.Contains("=")))
			{
				string[] parts = item.Split(new[] { '=', '.' }, 3);
				Component from = scripts.FirstOrDefault(c => c.GetType().Name == parts[0]);
				Component to = scripts.FirstOrDefault(c => c.GetType().Name == parts[2]);
				if (from != null && to != null)
				{
					FieldInfo field = from.GetType().GetField(parts[1], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
					field.SetValue(from, field.FieldType == typeof(GameObject) ? (object)to.gameObject : to);
				}
				else if (from != null)
				{
					Set(from, parts[1], parts[2]);
				}
			}
			foreach (Component c in scripts)
			{
				Fill(c, 0);
				var sound = c as GRSPSoundPlayer;
				if (sound != null)
				{
					// the sound player's name lists: each sound's file name (here its enum name)
					Array.Copy(Enum.GetNames(typeof(GRSPSoundPlayer.BGM)), sound.BGMNameList, sound.BGMNameList.Length);
					Array.Copy(Enum.GetNames(typeof(GRSPSoundPlayer.SE)), sound.SENameList, sound.SENameList.Length);
					Array.Copy(Enum.GetNames(typeof(GRSPSoundPlayer.VOICE)), sound.VoiceNameList, sound.VoiceNameList.Length);
				}
			}
			foreach (GameObject root in roots)
			{
				root.SetActive(true);
			}
			return true;
		}

		// The object at the path below root ("" = root itself), children made as needed.
		static GameObject At(GameObject root, string path)
		{
			Transform t = root.transform;
			foreach (string part in path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
			{
				if (part == "..")
				{
					t = t.parent;
					continue;
				}
				Transform child = null;
				for (int i = 0; i < t.childCount; i++)
				{
					if (t.GetChild(i).name == part)
					{
						child = t.GetChild(i);
						break;
					}
				}
				if (child == null)
				{
					child = new GameObject(part).transform;
					child.parent = t;
				}
				t = child;
			}
			return t.gameObject;
		}

		// Engine.AssetLoader: the missing asset at the path, of the type asked for (see soundFolders).
		public static UnityEngine.Object LoadAsset(string path, Type type)
		{
			string last = path.Substring(path.LastIndexOf('/') + 1);
			string script;
			if (!prefabTable.TryGetValue(path, out script))
			{
				script = last;
			}
			bool prefab = Script(script) != null || Views.ContainsKey(path) || prefabFolders.Any(path.StartsWith);
			if (type == typeof(AudioClip) || (type == typeof(UnityEngine.Object) && soundFolders.Any(path.StartsWith)))
			{
				return new AudioClip { name = last };
			}
			if (type.IsAssignableFrom(typeof(Material)) && materialFolders.Any(path.StartsWith))
			{
				return new Material((Shader)null) { name = last };
			}
			if (typeof(Texture).IsAssignableFrom(type) || (type == typeof(UnityEngine.Object) && !prefab))
			{
				return new Texture2D(1, 1) { name = last };
			}
			if (!type.IsAssignableFrom(typeof(GameObject)))
			{
				return null;
			}
			var go = new GameObject(last);
			Type scriptType = Script(script);
			if (scriptType != null)
			{
				Fill(go.AddComponent(scriptType), 0);
			}
			ApplyView(go, path, go, 0);
			return go;
		}

		// Fills the script's unassigned serialized fields as a scene file would: references get blank
		// placeholder objects (children of the script's object), arrays and lists are empty, strings "".
		public static void Fill(Component c, int depth)
		{
			Fill(c, c, string.Empty, depth);
		}

		// The fields of the script c, or of a [Serializable] object of its (target), whose placeholders are
		// named after that object's field (prefix: "Plate" + "Root").
		static void Fill(object target, Component c, string prefix, int depth)
		{
			for (Type t = target.GetType(); t != null && t.Assembly == Game; t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					bool serialized = f.IsPublic ? !f.IsNotSerialized : f.IsDefined(typeof(SerializeField), false);
					if (!serialized || f.IsInitOnly || unassigned.Contains(t.Name + "." + f.Name))
					{
						continue;
					}
					var sized = f.GetValue(target) as Array;
					int size;
					if (sized != null && arraySizes.TryGetValue(t.Name + "." + f.Name, out size))
					{
						// the scene sizes the array beyond the script's initializer
						Array resized = Array.CreateInstance(sized.GetType().GetElementType(), size);
						Array.Copy(sized, resized, Math.Min(sized.Length, size));
						f.SetValue(target, sized = resized);
					}
					if (sized != null && IsObject(sized.GetType().GetElementType()))
					{
						// an array the script sized itself: its empty slots get placeholders too
						for (int i = 0; i < sized.Length; i++)
						{
							if (sized.GetValue(i) == null)
							{
								sized.SetValue(Placeholder(c, t.Name + "." + f.Name, prefix + f.Name + i, sized.GetType().GetElementType(), depth), i);
							}
						}
					}
					if (f.GetValue(target) != null)
					{
						continue;
					}
					object value = Placeholder(c, t.Name + "." + f.Name, prefix + f.Name, f.FieldType, depth);
					if (value != null)
					{
						f.SetValue(target, value);
					}
				}
			}
		}

		static object Placeholder(Component owner, string key, string name, Type type, int depth)
		{
			string prefabScript;
			if (type == typeof(GameObject) && prefabFields.TryGetValue(key, out prefabScript))
			{
				return Resources.Load<GameObject>("Prefab/" + prefabScript);
			}
			if (type == typeof(string))
			{
				return string.Empty;
			}
			if (type.IsArray)
			{
				// A scene sizes its arrays of objects; their size is not known here, so a few placeholders.
				Type element = type.GetElementType();
				int size;
				Array array = Array.CreateInstance(element, arraySizes.TryGetValue(key, out size) ? size : IsObject(element) ? ArrayPlaceholders : 0);
				for (int i = 0; i < array.Length; i++)
				{
					object item = Placeholder(owner, key, name + i, element, depth);
					array.SetValue(item, i);
					GameObject itemObject = item as GameObject ?? (item as Component)?.gameObject;
					if (itemObject != null)
					{
						ApplyView(itemObject, key + "[" + i + "]", owner.gameObject, depth);
					}
				}
				return array;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				return Activator.CreateInstance(type);
			}
			if (type == typeof(GameObject) || type == typeof(Transform))
			{
				GameObject child = Child(owner, key, name);
				ApplyView(child, key, owner.gameObject, depth);
				return type == typeof(Transform) ? (object)child.transform : child;
			}
			if (typeof(Component).IsAssignableFrom(type) && !type.IsAbstract)
			{
				if (type.Assembly == Game && depth >= 2 && !Views.ContainsKey(key))
				{
					return null;
				}
				GameObject child = Child(owner, key, name);
				Component component = Add(child, type, owner.gameObject, depth);
				ApplyView(child, key, owner.gameObject, depth);
				return component;
			}
			if (typeof(Texture).IsAssignableFrom(type))
			{
				return new Texture2D(1, 1);
			}
			if (type == typeof(AudioClip))
			{
				return new AudioClip { name = name };
			}
			if (type.IsClass && !typeof(UnityEngine.Object).IsAssignableFrom(type) && type.IsSerializable
				&& !typeof(Delegate).IsAssignableFrom(type) && type.GetConstructor(Type.EmptyTypes) != null)
			{
				// a [Serializable] class of the game holds the scene's objects as a script does (Result.Plate)
				object value = Activator.CreateInstance(type);
				Fill(value, owner, name, depth);
				return value;
			}
			return null;
		}

		// GameObjects and components: what a scene's arrays of placeholders hold.
		static bool IsObject(Type type)
		{
			return type == typeof(GameObject) || (typeof(Component).IsAssignableFrom(type) && !type.IsAbstract);
		}

		// A component as a scene holds it: a tween waits for its script to play it and reports to the
		// script's object; a game script's own references are filled in turn.
		static Component Add(GameObject go, Type type, GameObject scriptObject, int depth)
		{
			Component component = go.GetComponent(type);
			if (component != null)
			{
				return component;
			}
			component = go.AddComponent(type);
			var tween = component as UITweener;
			if (tween != null)
			{
				tween.enabled = false;
				if (tween.eventReceiver == null)
				{
					tween.eventReceiver = scriptObject;
				}
			}
			if (type.Assembly == Game && depth < 2)
			{
				Fill(component, depth + 1);
			}
			return component;
		}

		// Builds the view of Views[key] on the placeholder go (see Views).
		static void ApplyView(GameObject go, string key, GameObject scriptObject, int depth)
		{
			string[] items;
			if (!Views.TryGetValue(key, out items))
			{
				return;
			}
			foreach (string item in items)
			{
				int eq = item.IndexOf('=');
				string left = eq < 0 ? item : item.Substring(0, eq);
				int colon = left.LastIndexOf(':');
				GameObject target = At(go, colon < 0 ? string.Empty : left.Substring(0, colon));
				string[] what = left.Substring(colon + 1).Split('.');
				if (what[0] == "GameObject")
				{
					if (what.Length > 1 && what[1] == "name")
					{
						target.name = item.Substring(eq + 1);
					}
					else if (what.Length > 1 && what[1] == "active")
					{
						target.SetActive(bool.Parse(item.Substring(eq + 1)));
					}
					else if (what.Length > 1 && what[1] == "parent")
					{
						target.transform.parent = At(scriptObject, item.Substring(eq + 1)).transform;
					}
					continue;
				}
				Type type = Script(what[0]) ?? TypeOf(what[0]);
				if (type == null)
				{
					Debug.LogError("view " + key + ": no type " + what[0]);
					continue;
				}
				Component component = Add(target, type, scriptObject, depth);
				if (what.Length > 1)
				{
					Set(component, what[1], item.Substring(eq + 1));
				}
			}
		}

		// A type of the game, NGUI or the engine by its name.
		static Type TypeOf(string name)
		{
			return Game.GetType(name) ?? typeof(UILabel).Assembly.GetType(name) ?? typeof(GameObject).Assembly.GetType("UnityEngine." + name);
		}

		// Sets a field or property from its text (a string, number, bool or enum name; a Material is a blank
		// one of that name). An Animation's "clips" are blank one-second clips of the names listed.
		static void Set(Component c, string member, string text)
		{
			const BindingFlags any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
			var animation = c as Animation;
			if (animation != null && member == "clips")
			{
				foreach (string clip in text.Split(','))
				{
					animation.AddClip(new AnimationClip { name = clip, length = 1f }, clip);
				}
				return;
			}
			FieldInfo f = c.GetType().GetField(member, any);
			PropertyInfo p = f == null ? c.GetType().GetProperty(member, any) : null;
			Type type = f != null ? f.FieldType : p.PropertyType;
			// "@child/path": the object below the component's own (a reference a prefab sets); ".." is the parent
			GameObject at = text.StartsWith("@") ? At(c.gameObject, text.Substring(1)) : null;
			object value = at != null ? (type == typeof(GameObject) ? at : (object)at.GetComponent(type))
				: type == typeof(Material) ? new Material((Shader)null) { name = text }
				: type == typeof(Material[]) ? Enumerable.Range(0, int.Parse(text)).Select(i => new Material((Shader)null)).ToArray()
				: type.IsEnum ? Enum.Parse(type, text) : Convert.ChangeType(text, type, System.Globalization.CultureInfo.InvariantCulture);
			if (f != null)
			{
				f.SetValue(c, value);
			}
			else
			{
				p.SetValue(c, value);
			}
		}

		static GameObject Child(Component owner, string key, string name)
		{
			// a row template is one object, whichever of its views is filled first; its views sit under it
			if (rowTemplates.ContainsKey(key))
			{
				return At(owner.gameObject, name);
			}
			string script = key.Substring(0, key.IndexOf('.') + 1);
			var row = rowTemplates.FirstOrDefault(r => r.Key.StartsWith(script) && r.Value.Split(' ').Contains(name));
			var go = new GameObject(name);
			go.transform.parent = row.Key == null ? owner.transform : At(owner.gameObject, row.Key.Substring(script.Length)).transform;
			return go;
		}
	}
}
