/*
 * Builds and runs a hotel scene: it creates the front, middle and back room objects from prefabs
 * according to the star level and the current hotel id, registers them with a FirHotelModel, and
 * spawns animated characters through callbacks handed to that model. Awake creates the model and
 * finds the child views. StartApp loads data and calls UpdateObject, which instantiates the
 * objects and starts OnHotelInit. OnHotelInit wires each room view, waits for the model's Refresh,
 * then calls StartData. StartData registers the creators, restores unlock and money state, applies
 * star visuals and begins spawning. UpGradeLevel adds the next level's objects and reruns
 * OnHotelInit without repeating StartData.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Qarth;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game {
	public class FirHotelView : MonoBehaviour {
		System.Action m_befoMiddHandler;
		/// <summary>
		/// Parent transforms for the instantiated front, middle and back objects. Every creator
		/// here reparents into them and resets local scale to one, so the prefabs take on the
		/// panel's layout.
		/// </summary>
		public Transform m_befoPanel;
		public Transform m_MiddPanel;
		public Transform m_BehiPanel;
		/// <summary>
		/// Created fresh in Awake, so nothing may touch it before Awake has run. It holds every
		/// registered object list, the star level and the per-frame logic.
		/// </summary>
		[HideInInspector]public FirHotelModel m_model;
		/// <summary>
		/// Filled in Awake by GetComponentInChildren, which returns the first active match on this
		/// object or its children, or null if none is found.
		/// </summary>
		[HideInInspector]public HotelBackImgView m_hotelBackImgView;
		[HideInInspector]public HotelBeforeView m_hotelBeforeView;
		[HideInInspector]public HotelMiddleView m_hotelMiddleView;
		[HideInInspector]public HotelBehindView m_hotelBehindView;
		/// <summary>
		/// Stays false until StartData has finished, so FixedUpdate does not tick the model while
		/// objects and creators are still being registered. StartApp clears it again.
		/// </summary>
		bool m_check;
		/// <summary>
		/// Set true once InitGamePerson has started spawning. GetLoadCallBack reports it.
		/// </summary>
		bool m_loadCallBack;
		void Awake () {
			m_model = new FirHotelModel ();
			m_hotelBackImgView = GetComponentInChildren<HotelBackImgView> ();
			m_hotelBeforeView = GetComponentInChildren<HotelBeforeView> ();
			m_hotelMiddleView = GetComponentInChildren<HotelMiddleView> ();
			m_hotelBehindView = GetComponentInChildren<HotelBehindView> ();
		}

		/// <summary>
		/// LoadData must run before UpdateObject, because UpdateObject reads m_starLevel to decide
		/// how many objects to build. Both flags are reset first, so a restart stops model ticks
		/// until StartData completes again.
		/// </summary>
		public void StartApp(){
			m_check = false;
			m_loadCallBack = false;
			m_model.LoadData ();
			UpdateObject ((Hotel)m_model.m_starLevel);
		}

		/// <summary>
		/// Runs once OnHotelInit has finished wiring the room views. The creators must be
		/// registered before unlocks, money state and spawning are applied. m_check is set last, so
		/// the fixed-step model update begins only after all of this.
		/// </summary>
		public void StartData(){
			UpdatePersion ((Hotel)m_model.m_starLevel);
			UpdateTexture ((Hotel)m_model.m_starLevel);
			UpdateInfo (m_model.m_unLockRoomIds);
			UpdateMoneyInfo (m_model.m_isMoneyCusting);
			SetHotelStar((Hotel)m_model.m_starLevel);
			InitGamePerson ();
            m_check = true;
		}
		/// <summary>
		/// 更新
		/// </summary>
		void FixedUpdate() {
			// The model advances on Unity's fixed timestep, not once per rendered frame.
			if(m_check)
				m_model.UpDateFrame ();			
		}
		/// <summary>
		/// 酒店场景人物增加
		/// </summary>
		public void InitGamePerson(){
			// The person info must be prepared before the first InitRandomRange call, which runs
			// right away. After that the same method repeats every second, starting two seconds
			// later.
			m_model.InitPersonInfo ();
			InitRandomRange ();
			// InvokeRepeating looks the method up by its string name, so renaming InitRandomRange
			// silently stops the repetition. The calls go on until StopInitPerson cancels them.
			InvokeRepeating ("InitRandomRange", 2.0f, 1);
			m_loadCallBack = true;
			GetLoadCallBack ();
		}

		/// <summary>
		/// Logs the flag each time it is queried. Here the return value is ignored and the call
		/// only produces the log line.
		/// </summary>
		public bool GetLoadCallBack(){
			Debug.Log ("GetLoadCallBack: "+m_loadCallBack);
			return m_loadCallBack;
		}

		public void InitRandomRange(){
			// StopInitPerson is passed in as a callback, so the model decides when the repeating
			// spawn timer ends.
			m_model.InitRandomRangeInfo (new System.Action(StopInitPerson));
		}
			
		public void StopInitPerson(){
			// Cancels only the invocations started under this exact name on this component.
			CancelInvoke ("InitRandomRange");
		}
		/// <summary>
		/// 初始化旅馆资源
		/// </summary>
		/// <param name="hotelLevel">Hotel level.</param>
		public void UpdateObject(Hotel hotelLevel){
			// The three base front objects are built for every level, and each higher level adds
			// one more through SetFou to SetSev. For Level0 to Level4 the back object count is
			// level+3. For example, Level2 gives 2+3=5 back objects and a middle scrollbar size of
			// 0.17. Level5 uses +2, giving 7, the same as Level4, with the same front objects and
			// size. An unknown level builds only the three base front objects and no middle or
			// back object.
			SetFirHotel ();
			SetSecHotel ();
			SetThiHotel ();
			switch (hotelLevel) {
			case Hotel.Level0:
				for (int i = 0; i < (int)hotelLevel+3; i++) {
					AddFirBehiHotel();
				}
				AddFirMiddHotel (0.3f);
				break;
			case Hotel.Level1:
				SetFouHotel ();
				for (int i = 0; i < (int)hotelLevel+3; i++) {
					AddFirBehiHotel();
				}
				AddFirMiddHotel (0.22f);
			break;
			case Hotel.Level2:
				SetFouHotel ();
				SetFivHotel ();
				for (int i = 0; i < (int)hotelLevel+3; i++) {
					AddFirBehiHotel();
				}
				AddFirMiddHotel (0.17f);
			break;
			case Hotel.Level3:
				SetFouHotel ();
				SetFivHotel ();
				SetSixHotel ();
				for (int i = 0; i < (int)hotelLevel+3; i++) {
					AddFirBehiHotel();
				}
				AddFirMiddHotel (0.15f);
			break;
			case Hotel.Level4:
				SetFouHotel ();
				SetFivHotel ();
				SetSixHotel ();
				SetSevHotel ();
				for (int i = 0; i < (int)hotelLevel+3; i++) {
					AddFirBehiHotel();
				}
				AddFirMiddHotel (0.13f);
			break;
			case Hotel.Level5:
				SetFouHotel ();
				SetFivHotel ();
				SetSixHotel ();
				SetSevHotel ();
                for (int i = 0; i < (int)hotelLevel + 2; i++) {
					AddFirBehiHotel();
				}
				AddFirMiddHotel (0.13f);
			break;
			default:
				break;
			}
			// Wiring the views needs the objects above to be registered already. It runs as a
			// coroutine because it waits on the model's Refresh.
			StartCoroutine (OnHotelInit ());
		}
		/// <summary>
		/// 初始化各种物体和事件监听
		/// </summary>
		public IEnumerator OnHotelInit(bool dataStarted = false){
			// When dataStarted is true (the upgrade path), StartData is skipped. Otherwise it runs
			// once Refresh completes. Each front object's view gets id {i,0}, and each of its
			// unlock clicks is routed to UnLock.
			for (int i = 0; i < m_model.m_FirHotelBefos.Count; i++) {
				var firBackView = m_model.m_FirHotelBefos [i].GetComponent<FirBackView> ();				
				firBackView.InitInfo (HotelTypeInfo.Befo,new []{i,0});
				firBackView.m_lockClickHandler = UnLock;
				m_model.Register (HotelTypeInfo.Befo, firBackView);
			}
			for (int i = 0; i < m_model.m_FirHotelBehis.Count; i++) {
				// Every child of a back object is a room slot whose first child carries the
				// FirBackView. It is identified as {back index i, slot x}. If the component is
				// missing, GetComponent returns null and InitInfo throws a NullReferenceException.
				for (int x = 0; x < m_model.m_FirHotelBehis [i].transform.childCount; x++) {
					FirBackView itemView = m_model.m_FirHotelBehis [i].transform.GetChild(x).GetChild(0).transform.GetComponent<FirBackView>();
					itemView.InitInfo (HotelTypeInfo.Behi, new []{ i, x });
					itemView.m_lockClickHandler = UnLock;
					m_model.Register (HotelTypeInfo.Behi, itemView);
				}
			}
			// Waits for the model's Refresh coroutine to complete before starting data, so
			// StartData sees the refreshed state.
			yield return StartCoroutine (m_model.Refresh (this));
			if(!dataStarted)
				StartData ();
		}
		/// <summary>
		/// 更新升级后有房间的信息
		/// </summary>
		/// <param name="id">Identifier.</param>
		/// <param name="classId">Class identifier.</param>
		public IEnumerator UpDateRoomInfo(int id,int classId){
			// Lets a caller wait until the behind view has finished setting the room index for the
			// current star level.
			yield return StartCoroutine (m_hotelBehindView.SetIndex( id, (Hotel)m_model.m_starLevel,classId));
		}

		/// <summary>
		/// Resolves the same view twice through the model: once to update its check state, and once
		/// to place the upgrade effect at its position at scale 50.
		/// </summary>
		public void OnHotelClick(HotelTypeInfo typeInfo,int id){
			m_model.GetFirBackView (typeInfo, id).UpdateCheck ();
			TMonoSingleton<EffectControl>.S.PlayUpgradeStarEffect (m_model.GetFirBackView (typeInfo, id).transform.position,Vector3.one*50);
			TSingleton<UIShowControl>.S.CloseAllAnimePanel ();
		}
		/// <summary>
		/// 后边单个房间的酒店
		/// </summary>
		void AddFirBehiHotel(){
			// The back prefab is loaded by resource name. It is registered with the model after
			// being parented under the back panel.
			GameObject go = UnityExtensions.LoadRes ("firHotelBehi");
			go.transform.SetParent (m_BehiPanel);		
			go.transform.localScale = Vector3.one;
			m_model.Register (HotelType.HotelGameObject, HotelTypeInfo.Behi,go);
		}
		/// <summary>
		/// 中间一个酒店
		/// </summary>
		void AddFirMiddHotel(float size){
			// Registered before it is parented. The size sets the fraction of the Scrollbar track
			// the handle fills (0 to 1), and it shrinks as the level rises.
			GameObject go = UnityExtensions.LoadRes ("firHotelDianbar");
			m_model.Register (HotelType.HotelGameObject, HotelTypeInfo.Midd,go);
			go.transform.SetParent (m_MiddPanel);
			go.transform.localScale = Vector3.one;
			go.GetComponent<Scrollbar> ().size = size;
		}

		/// <summary>
		/// Chooses the prefab set by the current hotel's id: 0 and 1 each have their own prefabs,
		/// and any other id creates nothing. The six Set methods that follow share this pattern. In
		/// UpdateObject they are called in fixed order, first through seventh, so that is the order
		/// in which they are registered.
		/// </summary>
		void SetFirHotel() {			
			int hotelId = GlobalVariableControl.S.m_CurrentHotel.m_ID;
			GameObject resGo = null;
			switch (hotelId) {
			case 0:
				resGo = Instantiate (AssetMgr.GetInstance.m_objectFir_Befo);
				resGo.transform.SetParent (m_befoPanel);
				m_model.Register (HotelType.HotelGameObject, HotelTypeInfo.Befo, resGo);
				resGo.transform.localScale = Vector3.one;
				break;
			case 1:
				resGo = Instantiate (AssetMgr.GetInstance.m_objectSecCityFir_Befo) as GameObject;
				resGo.transform.SetParent (m_befoPanel);
				m_model.Register (HotelType.HotelGameObject, HotelTypeInfo.Befo, resGo);
				resGo.transform.localScale = Vector3.one;
				break;
			}
		}

		void SetSecHotel() {			
			int hotelId = GlobalVariableControl.S.m_CurrentHotel.m_ID;
			GameObject resGo = null;
			switch (hotelId) {
			case 0:
				resGo = Instantiate (AssetMgr.GetInstance.m_objectSec_Befo);
				resGo.transform.SetParent (m_befoPanel);
				m_model.Register (HotelType.HotelGameObject, HotelTypeInfo.Befo, resGo);
				resGo.transform.localScale = Vector3.one;
				break;
			case 1:
				resGo = Instantiate (AssetMgr.GetInstance.m_objectSecCitySec_Befo) as GameObject;
				resGo.transform.SetParent (m_befoPanel);
				m_model.Register (HotelType.HotelGameObject, HotelTypeInfo.Befo, resGo);
				resGo.transform.localScale = Vector3.one;
				break;
			}
		}

		void SetThiHotel() {			
			int hotelId = GlobalVariableControl.S.m_CurrentHotel.m_ID;
			GameObject resGo = null;
			switch (hotelId) {
			case 0:
				resGo = Instantiate (AssetMgr.GetInstance.m_objectThi_Befo);
				resGo.transform.SetParent (m_befoPanel);
				m_model.Register (HotelType.HotelGameObject, HotelTypeInfo.Befo, resGo);
				resGo.transform.localScale = Vector3.one;
				break;
			case 1:
				resGo = Instantiate (AssetMgr.GetInstance.m_objectSecCityThi_Befo) as GameObject;
				resGo.transform.SetParent (m_befoPanel);
				m_model.Register (HotelType.HotelGameObject, HotelTypeInfo.Befo, resGo);
				resGo.transform.localScale = Vector3.one;
				break;
			}
		}

		void SetFouHotel() {			
			int hotelId = GlobalVariableControl.S.m_CurrentHotel.m_ID;
			GameObject resGo = null;
			switch (hotelId) {
			case 0:
				resGo = Instantiate (AssetMgr.GetInstance.m_objectFou_Befo);
				resGo.transform.SetParent (m_befoPanel);
				m_model.Register (HotelType.HotelGameObject, HotelTypeInfo.Befo, resGo);
				resGo.transform.localScale = Vector3.one;
				break;
			case 1:
				resGo = Instantiate (AssetMgr.GetInstance.m_objectSecCityFou_Befo) as GameObject;
				resGo.transform.SetParent (m_befoPanel);
				m_model.Register (HotelType.HotelGameObject, HotelTypeInfo.Befo, resGo);
				resGo.transform.localScale = Vector3.one;
				break;
			}
		}

		void SetFivHotel() {			
			int hotelId = GlobalVariableControl.S.m_CurrentHotel.m_ID;
			GameObject resGo = null;
			switch (hotelId) {
			case 0:
				resGo = Instantiate (AssetMgr.GetInstance.m_objectFiv_Befo);
				resGo.transform.SetParent (m_befoPanel);
				m_model.Register (HotelType.HotelGameObject, HotelTypeInfo.Befo, resGo);
				resGo.transform.localScale = Vector3.one;
				break;
			case 1:
				resGo = Instantiate (AssetMgr.GetInstance.m_objectSecCityFiv_Befo) as GameObject; 
				resGo.transform.SetParent (m_befoPanel);
				m_model.Register (HotelType.HotelGameObject, HotelTypeInfo.Befo, resGo);
				resGo.transform.localScale = Vector3.one;
				break;
			}
		}

		void SetSixHotel() {			
			int hotelId = GlobalVariableControl.S.m_CurrentHotel.m_ID;
			GameObject resGo = null;
			switch (hotelId) {
			case 0:
				resGo = Instantiate (AssetMgr.GetInstance.m_objectSix_Befo);
				resGo.transform.SetParent (m_befoPanel);
				m_model.Register (HotelType.HotelGameObject, HotelTypeInfo.Befo, resGo);
				resGo.transform.localScale = Vector3.one;
				break;
			case 1:
				resGo = Instantiate (AssetMgr.GetInstance.m_objectSecCitySix_Befo) as GameObject;
				resGo.transform.SetParent (m_befoPanel);
				m_model.Register (HotelType.HotelGameObject, HotelTypeInfo.Befo, resGo);
				resGo.transform.localScale = Vector3.one;
				break;
			}
		}

		void SetSevHotel() {			
			int hotelId = GlobalVariableControl.S.m_CurrentHotel.m_ID;
			GameObject resGo = null;
			switch (hotelId) {
			case 0:
				resGo = Instantiate (AssetMgr.GetInstance.m_objectSev_Befo);
				resGo.transform.SetParent (m_befoPanel);
				m_model.Register (HotelType.HotelGameObject, HotelTypeInfo.Befo, resGo);
				resGo.transform.localScale = Vector3.one;
				break;
			case 1:
				resGo = Instantiate (AssetMgr.GetInstance.m_objectSecCitySev_Befo) as GameObject; 
				resGo.transform.SetParent (m_befoPanel);
				m_model.Register (HotelType.HotelGameObject, HotelTypeInfo.Befo, resGo);
				resGo.transform.localScale = Vector3.one;
				break;
			}
		}
		/// <summary>
		/// 增加人物
		/// </summary>
		/// <param name="hotelLevel">Hotel level.</param>
		public void UpdatePersion(Hotel hotelLevel){
			// Hands the model the eleven creators in a fixed order, together with the level.
			// Reordering the list changes which creator sits at each position the model receives.
			m_model.Register (hotelLevel, new List<System.Action<ArrayList>>(){
				CreatBefoFirPerson,
				CreatBefoSecPerson,
				CreatBefoThiPerson,
				CreatBefoFouPerson,
				CreatBefoFivPerson,
				CreatBefoSixPerson,
				CreatBefoSevPerson,
				CreatMiddPerson,
				CreatBehRoomPerson,				
				CreatBefoOutPerson,
				CreatBehiClePerson,
			});
		}

		public void UpdateTexture(Hotel hotel){			
		}

		/// <summary>
		/// The keys are copied into a list first, so the loop does not enumerate the dictionary
		/// itself while the model updates money state per room. A null dictionary throws.
		/// </summary>
		public void UpdateMoneyInfo(Dictionary<int,bool> isMoneyCusting){			
			List<int> roomIds = new List<int> ();
			foreach (var item in isMoneyCusting.Keys) {
				roomIds.Add (item);
			}
			for (int i = 0; i < roomIds.Count; i++) {
				m_model.UpdateMoneyInfo (roomIds [i], isMoneyCusting[roomIds [i]]);
			}
		}

		/// <summary>
		/// Each entry is a saved unlock for one object type. A front entry uses unit[0] as the
		/// front object index. A back entry uses unit[0] as the back object and unit[1] as the
		/// slot. The open action is registered with the model rather than run here.
		/// </summary>
		public void UpdateInfo(Dictionary<HotelTypeInfo,List<int[]>> values){			
			if(values.Count>0) {
				foreach (var item in values.Keys) {
					foreach (var unit in values[item]) {						
						switch (item)
						{
						case HotelTypeInfo.Befo:
							// Since C# 5 the foreach variable is fresh on each iteration, so every
							// closure keeps its own unit array rather than the last one.
							UnLock(item,unit,()=>{
								m_model.m_FirHotelBefos[unit[0]].GetComponent<FirBackView>().SetOpen();
							});
							break;
						case HotelTypeInfo.Behi:
							UnLock(item,unit,()=>{
								m_model.m_FirHotelBehis[unit[0]].transform.GetChild(unit[1]).GetChild(0).transform.GetComponent<FirBackView>().SetOpen();
							});
							break;
						default:
							break;
						}						
					}
				}
			}
		}

		/// <summary>
		/// Shared entry point for saved unlocks (from UpdateInfo) and for click unlocks (through
		/// m_lockClickHandler set in OnHotelInit).
		/// </summary>
		public void UnLock(HotelTypeInfo hotelTypeInfo,int[] array,System.Action action){
			m_model.RegisterUnLock (hotelTypeInfo,array,action);
		}
		/// <summary>
		/// 生成第一个柜台人物
		/// </summary>
		/// <param name="args">Arguments.</param>
		public void CreatBefoFirPerson(ArrayList args){
			// args[0] must be a PersonInfo, or every cast throws InvalidCastException. This
			// character sits under front object 0 at y -50, starts in Check_in state, and moves
			// from front index 0 to back index 0 with the info's position data. Unlike the other
			// counter creators, it passes no timing value.
			GameObject resGoPSP = Instantiate (AssetMgr.GetInstance.m_objectSpine_Persion) as GameObject;
			resGoPSP.transform.SetParent (m_model.m_FirHotelBefos[0].transform);
			resGoPSP.transform.localEulerAngles = new Vector3 (0, 0, 0);
			resGoPSP.transform.localPosition = new Vector3 (0f, -50f, 0);
			var psp = resGoPSP.AddComponent<PersionControler>();
			m_model.Register (m_model.m_FirHotelBefos[0], psp,(PersonInfo)args[0]);
			psp.m_movePersonStateHandler = ((PersonInfo)args [0]).SetPersonState;
			psp.m_moveResetPersonStateHandler = ((PersonInfo)args [0]).ResetPerson;
			psp.m_moveHandlerCatchHandler = ((PersonInfo)args [0]).CatcherPerson;
			psp.m_creatOrDesHandler = ((PersonInfo)args [0]).SetPerson;
			psp.m_moveHandler = ((PersonInfo)args [0]).StartPerson;
			psp.m_movePosHandler = ((PersonInfo)args [0]).SetPos;
			psp.m_index = ((PersonInfo)args [0]).m_beginIndex;
			psp.SetState (SpineType.Check_in, ((PersonInfo)args [0]).m_skinName);
			psp.StartPerson (
				new ArrayList(){m_model.m_FirHotelBefos,m_model.m_FirHotelMidds,m_model.m_FirHotelBehis},
				HotelTypeInfo.Befo,0,
				HotelTypeInfo.Behi,0,
				((PersonInfo)args[0]).m_posInfo
			);
		}
		/// <summary>
		/// 生成二个柜台人物
		/// </summary>
		/// <param name="args">Arguments.</param>
		public void CreatBefoSecPerson(ArrayList args){
			// Same wiring as the first counter, but under front object 1 at y -40, starting with
			// walk_1 and passing m_lengTime as a float. The next five creators repeat this for
			// front indices 2 to 6. Each needs index+1 front objects to exist. For example,
			// CreatBefoSevPerson needs seven, which only Level4 and Level5 build.
			GameObject resGoPSP = Instantiate (AssetMgr.GetInstance.m_objectSpine_Persion) as GameObject;
			resGoPSP.transform.SetParent (m_model.m_FirHotelBefos[1].transform);
			var psp = resGoPSP.AddComponent<PersionControler>();
			m_model.Register (m_model.m_FirHotelBefos[1], psp,(PersonInfo)args[0]);
			resGoPSP.transform.localEulerAngles = new Vector3 (0, 0, 0);
			resGoPSP.transform.localPosition = new Vector3 (0f, -40f, 0);
			psp.m_movePersonStateHandler = ((PersonInfo)args [0]).SetPersonState;
			psp.m_moveResetPersonStateHandler = ((PersonInfo)args [0]).ResetPerson;
			psp.m_moveHandlerCatchHandler = ((PersonInfo)args [0]).CatcherPerson;
			psp.m_creatOrDesHandler = ((PersonInfo)args [0]).SetPerson;
			psp.m_moveHandler = ((PersonInfo)args [0]).StartPerson;
			psp.m_movePosHandler = ((PersonInfo)args [0]).SetPos;
			psp.SetState (SpineType.walk_1, ((PersonInfo)args [0]).m_skinName);
			psp.StartPerson (
				new ArrayList(){m_model.m_FirHotelBefos,m_model.m_FirHotelMidds,m_model.m_FirHotelBehis},
				HotelTypeInfo.Befo,1,
				HotelTypeInfo.Behi,0,
				((PersonInfo)args[0]).m_posInfo,
				(float)((PersonInfo)args [0]).m_lengTime
			);
		}
		/// <summary>
		/// 生成三个柜台人物
		/// </summary>
		/// <param name="args">Arguments.</param>
		public void CreatBefoThiPerson(ArrayList args){
			GameObject resGoPSP = Instantiate (AssetMgr.GetInstance.m_objectSpine_Persion) as GameObject;
			resGoPSP.transform.SetParent (m_model.m_FirHotelBefos[2].transform);
			var psp = resGoPSP.AddComponent<PersionControler>();
			m_model.Register (m_model.m_FirHotelBefos[2], psp,(PersonInfo)args[0]);
			resGoPSP.transform.localEulerAngles = new Vector3 (0, 0, 0);
			resGoPSP.transform.localPosition = new Vector3 (0f, -40f, 0);
			psp.m_movePersonStateHandler = ((PersonInfo)args [0]).SetPersonState;
			psp.m_moveResetPersonStateHandler = ((PersonInfo)args [0]).ResetPerson;
			psp.m_moveHandlerCatchHandler = ((PersonInfo)args [0]).CatcherPerson;
			psp.m_creatOrDesHandler = ((PersonInfo)args [0]).SetPerson;
			psp.m_moveHandler = ((PersonInfo)args [0]).StartPerson;
			psp.m_movePosHandler = ((PersonInfo)args [0]).SetPos;
			psp.SetState (SpineType.walk_1, ((PersonInfo)args [0]).m_skinName);
			psp.StartPerson (
				new ArrayList(){m_model.m_FirHotelBefos,m_model.m_FirHotelMidds,m_model.m_FirHotelBehis},
				HotelTypeInfo.Befo,2,
				HotelTypeInfo.Behi,0,
				((PersonInfo)args[0]).m_posInfo,
				(float)((PersonInfo)args [0]).m_lengTime
			);
		}
		/// <summary>
		/// 生成四个柜台人物
		/// </summary>
		/// <param name="args">Arguments.</param>
		public void CreatBefoFouPerson(ArrayList args){
			GameObject resGoPSP = Instantiate (AssetMgr.GetInstance.m_objectSpine_Persion) as GameObject;
			resGoPSP.transform.SetParent (m_model.m_FirHotelBefos[3].transform);
			var psp = resGoPSP.AddComponent<PersionControler>();
			m_model.Register (m_model.m_FirHotelBefos[3], psp,(PersonInfo)args[0]);
			resGoPSP.transform.localEulerAngles = new Vector3 (0, 0, 0);
			resGoPSP.transform.localPosition = new Vector3 (0f, -40f, 0);
			psp.m_movePersonStateHandler = ((PersonInfo)args [0]).SetPersonState;
			psp.m_moveResetPersonStateHandler = ((PersonInfo)args [0]).ResetPerson;
			psp.m_moveHandlerCatchHandler = ((PersonInfo)args [0]).CatcherPerson;
			psp.m_creatOrDesHandler = ((PersonInfo)args [0]).SetPerson;
			psp.m_moveHandler = ((PersonInfo)args [0]).StartPerson;
			psp.m_movePosHandler = ((PersonInfo)args [0]).SetPos;
			psp.SetState (SpineType.walk_1, ((PersonInfo)args [0]).m_skinName);
			psp.StartPerson (
				new ArrayList(){m_model.m_FirHotelBefos,m_model.m_FirHotelMidds,m_model.m_FirHotelBehis},
				HotelTypeInfo.Befo,3,
				HotelTypeInfo.Behi,0,
				((PersonInfo)args[0]).m_posInfo,
				(float)((PersonInfo)args [0]).m_lengTime
			);
		}
		/// <summary>
		/// 生成五个柜台人物
		/// </summary>
		/// <param name="args">Arguments.</param>
		public void CreatBefoFivPerson(ArrayList args){
			GameObject resGoPSP = Instantiate (AssetMgr.GetInstance.m_objectSpine_Persion) as GameObject;
			resGoPSP.transform.SetParent (m_model.m_FirHotelBefos[4].transform);
			var psp = resGoPSP.AddComponent<PersionControler>();
			m_model.Register (m_model.m_FirHotelBefos[4], psp,(PersonInfo)args[0]);
			resGoPSP.transform.localEulerAngles = new Vector3 (0, 0, 0);
			resGoPSP.transform.localPosition = new Vector3 (0f, -40f, 0);
			psp.m_movePersonStateHandler = ((PersonInfo)args [0]).SetPersonState;
			psp.m_moveResetPersonStateHandler = ((PersonInfo)args [0]).ResetPerson;
			psp.m_moveHandlerCatchHandler = ((PersonInfo)args [0]).CatcherPerson;
			psp.m_creatOrDesHandler = ((PersonInfo)args [0]).SetPerson;
			psp.m_moveHandler = ((PersonInfo)args [0]).StartPerson;
			psp.m_movePosHandler = ((PersonInfo)args [0]).SetPos;
			psp.SetState (SpineType.walk_1, ((PersonInfo)args [0]).m_skinName);
			psp.StartPerson (
				new ArrayList(){m_model.m_FirHotelBefos,m_model.m_FirHotelMidds,m_model.m_FirHotelBehis},
				HotelTypeInfo.Befo,4,
				HotelTypeInfo.Behi,0,
				((PersonInfo)args[0]).m_posInfo,
				(float)((PersonInfo)args [0]).m_lengTime
			);
		}
		/// <summary>
		/// 生成六个柜台人物
		/// </summary>
		/// <param name="args">Arguments.</param>
		public void CreatBefoSixPerson(ArrayList args){
			GameObject resGoPSP = Instantiate (AssetMgr.GetInstance.m_objectSpine_Persion) as GameObject;
			resGoPSP.transform.SetParent (m_model.m_FirHotelBefos[5].transform);
			var psp = resGoPSP.AddComponent<PersionControler>();
			m_model.Register (m_model.m_FirHotelBefos[5], psp,(PersonInfo)args[0]);
			resGoPSP.transform.localEulerAngles = new Vector3 (0, 0, 0);
			resGoPSP.transform.localPosition = new Vector3 (0f, -40f, 0);
			psp.m_movePersonStateHandler = ((PersonInfo)args [0]).SetPersonState;
			psp.m_moveResetPersonStateHandler = ((PersonInfo)args [0]).ResetPerson;
			psp.m_moveHandlerCatchHandler = ((PersonInfo)args [0]).CatcherPerson;
			psp.m_creatOrDesHandler = ((PersonInfo)args [0]).SetPerson;
			psp.m_moveHandler = ((PersonInfo)args [0]).StartPerson;
			psp.m_movePosHandler = ((PersonInfo)args [0]).SetPos;
			psp.SetState (SpineType.walk_1, ((PersonInfo)args [0]).m_skinName);
			psp.StartPerson (
				new ArrayList(){m_model.m_FirHotelBefos,m_model.m_FirHotelMidds,m_model.m_FirHotelBehis},
				HotelTypeInfo.Befo,5,
				HotelTypeInfo.Behi,0,
				((PersonInfo)args[0]).m_posInfo,
				(float)((PersonInfo)args [0]).m_lengTime
			);
		}
		/// <summary>
		/// 生成七个柜台人物
		/// </summary>
		/// <param name="args">Arguments.</param>
		public void CreatBefoSevPerson(ArrayList args){
			GameObject resGoPSP = Instantiate (AssetMgr.GetInstance.m_objectSpine_Persion) as GameObject;
			resGoPSP.transform.SetParent (m_model.m_FirHotelBefos[6].transform);
			var psp = resGoPSP.AddComponent<PersionControler>();
			m_model.Register (m_model.m_FirHotelBefos[6], psp,(PersonInfo)args[0]);
			resGoPSP.transform.localEulerAngles = new Vector3 (0, 0, 0);
			resGoPSP.transform.localPosition = new Vector3 (0f, -40f, 0);
			psp.m_movePersonStateHandler = ((PersonInfo)args [0]).SetPersonState;
			psp.m_moveResetPersonStateHandler = ((PersonInfo)args [0]).ResetPerson;
			psp.m_moveHandlerCatchHandler = ((PersonInfo)args [0]).CatcherPerson;
			psp.m_creatOrDesHandler = ((PersonInfo)args [0]).SetPerson;
			psp.m_moveHandler = ((PersonInfo)args [0]).StartPerson;
			psp.m_movePosHandler = ((PersonInfo)args [0]).SetPos;
			psp.SetState (SpineType.walk_1, ((PersonInfo)args [0]).m_skinName);
			psp.StartPerson (
				new ArrayList(){m_model.m_FirHotelBefos,m_model.m_FirHotelMidds,m_model.m_FirHotelBehis},
				HotelTypeInfo.Befo,6,
				HotelTypeInfo.Behi,0,
				((PersonInfo)args[0]).m_posInfo,
				(float)((PersonInfo)args [0]).m_lengTime
			);
		}
		/// <summary>
		/// 生成一个中间人物
		/// </summary>
		/// <param name="args">Arguments.</param>
		public void CreatMiddPerson(ArrayList args){
			// The character is parented under the first RawImage inside middle object 0, not under
			// the object itself. args[1] and args[2] must be boxed ints; they are the start middle
			// index and the target back index.
			GameObject resGoPSP = Instantiate (AssetMgr.GetInstance.m_objectSpine_Persion) as GameObject;
			resGoPSP.transform.SetParent (m_model.m_FirHotelMidds[0].transform.GetComponentInChildren<RawImage>().transform);
			resGoPSP.transform.localPosition = new Vector3 (0f, -60f, 0);
			var psp = resGoPSP.AddComponent<PersionControler>();
			psp.m_movePersonStateHandler = ((PersonInfo)args [0]).SetPersonState;
			psp.m_moveResetPersonStateHandler = ((PersonInfo)args [0]).ResetPerson;
			psp.m_creatOrDesHandler = ((PersonInfo)args [0]).SetPerson;
			psp.m_moveHandler = ((PersonInfo)args [0]).StartPerson;
			psp.m_movePosHandler = ((PersonInfo)args [0]).SetPos;
			psp.m_moveHandlerCatchHandler = ((PersonInfo)args [0]).CatcherPerson;
			psp.SetState (SpineType.idle_1, ((PersonInfo)args [0]).m_skinName);
			m_model.Register (m_model.m_FirHotelMidds[0], psp,(PersonInfo)args[0]);
			psp.StartPerson (
				new ArrayList(){m_model.m_FirHotelBefos,m_model.m_FirHotelMidds,m_model.m_FirHotelBehis},
				HotelTypeInfo.Midd,	(int)args[1],
				HotelTypeInfo.Behi,	(int)args[2],
				((PersonInfo)args[0]).m_posInfo,
				(float)((PersonInfo)args [0]).m_lengTime
			);
		}
		/// <summary>
		/// 生成多个后边房间人物
		/// </summary>
		/// <param name="args">Arguments.</param>
		public void CreatBehRoomPerson(ArrayList args){
			// args[1] is an int array {x,y}, meaning back object x and room slot y. The room's
			// linear index is x*4+y, which assumes four slots per back object. For example, x=1,
			// y=2 gives room 6, used both as the start index and as the money-state key.
			int x = ((int[])args [1])[0];
			int y = ((int[])args [1])[1];
			Transform room = null;
			if (m_model.m_FirHotelBehis [x].transform.GetChild (y) != null) {
				if (m_model.m_FirHotelBehis [x].transform.GetChild (y).GetChild(0) != null) {
					room = m_model.m_FirHotelBehis [x].transform.GetChild (y).GetChild (0);
					GameObject resGoPSP = Instantiate (AssetMgr.GetInstance.m_objectSpine_Persion) as GameObject;		
					resGoPSP.transform.SetParent (room);
					resGoPSP.transform.localEulerAngles = new Vector3 (0, 0, 0);
					resGoPSP.transform.localPosition = new Vector3 (0, -40f, 0);	
					var psp = resGoPSP.AddComponent<PersionControler>();
					// Only room characters get a loop flag, from m_checkBus, and a leave handler.
					psp.m_runLoop = ((PersonInfo)args[0]).m_checkBus;
					psp.m_movePersonStateHandler = ((PersonInfo)args [0]).SetPersonState;
					psp.m_moveResetPersonStateHandler = ((PersonInfo)args [0]).ResetPerson;
					psp.m_creatOrDesHandler = ((PersonInfo)args [0]).SetPerson;
					psp.m_moveHandler = ((PersonInfo)args [0]).StartPerson;
					psp.m_movePosHandler = ((PersonInfo)args [0]).SetPos;
					psp.m_moveHandlerCatchHandler = ((PersonInfo)args [0]).CatcherPerson;
					psp.m_leaveHandler = ((PersonInfo)args [0]).LeaveCheck;
					psp.SetState (SpineType.walk_1, ((PersonInfo)args [0]).m_skinName);
					psp.StartPerson (
						new ArrayList(){m_model.m_FirHotelBefos,m_model.m_FirHotelMidds,m_model.m_FirHotelBehis},
										HotelTypeInfo.Behi,x*4+y,
										HotelTypeInfo.Behi,0,
										((PersonInfo)args[0]).m_posInfo
						);
					// The room is registered after the character starts, and its money state is
					// then set true for the same x*4+y index.
					m_model.Register (room.gameObject,psp, (PersonInfo)args [0]);
					var itemView = room.GetComponent<FirBackView> ();
					m_model.UpdateMoneyInfo (x*4+y,true);
				}
			}
		}
		/// <summary>
		/// 生成退房人物
		/// </summary>
		/// <param name="args">Arguments.</param>
		public void CreatBefoOutPerson(ArrayList args){
			// Starts at front index -1 with no position info, in Check_in state, and is parented
			// under front object 0.
			int x = ((int[])args [1])[0];
			int y = ((int[])args [1])[1];
			GameObject resGoPSP = Instantiate (AssetMgr.GetInstance.m_objectSpine_Persion) as GameObject;		
			resGoPSP.transform.SetParent (m_model.m_FirHotelBefos[0].transform);		
			resGoPSP.transform.localEulerAngles = new Vector3 (0, 0, 0);
			resGoPSP.transform.localPosition = new Vector3 (0f, -40f, 0);
			var psp = resGoPSP.AddComponent<PersionControler>();
			m_model.Register (m_model.m_FirHotelBefos[0], psp,(PersonInfo)args[0]);
			psp.m_creatOrDesHandler = ((PersonInfo)args [0]).SetPerson;
			psp.m_movePersonStateHandler = ((PersonInfo)args [0]).SetPersonState;
			psp.m_moveResetPersonStateHandler = ((PersonInfo)args [0]).ResetPerson;
			psp.m_moveHandlerCatchHandler = ((PersonInfo)args [0]).CatcherPerson;
			psp.m_moveHandler = ((PersonInfo)args [0]).StartPerson;
			psp.m_movePosHandler = ((PersonInfo)args [0]).SetPos;
			psp.SetState (SpineType.Check_in, ((PersonInfo)args [0]).m_skinName);
			psp.StartPerson (
				new ArrayList(){m_model.m_FirHotelBefos,m_model.m_FirHotelMidds,m_model.m_FirHotelBehis},
				HotelTypeInfo.Befo,-1,
				HotelTypeInfo.Behi,0);
		}
		/// <summary>
		/// 生成打扫人物
		/// </summary>
		/// <param name="args">Arguments.</param>
		public void CreatBehiClePerson(ArrayList args){
			// args[0] must be a PersonClearRoom here. It uses a different prefab and a
			// PersonClesion component, starts at room x*4+y with target -1 and null position data,
			// and, unlike the other creators, is not registered with the model.
			int x = ((int[])args [1])[0];
			int y = ((int[])args [1])[1];
			Transform room = null;
			if (m_model.m_FirHotelBehis [x].transform.GetChild (y) != null) {
				if (m_model.m_FirHotelBehis [x].transform.GetChild (y).GetChild(0) != null) {
					room = m_model.m_FirHotelBehis [x].transform.GetChild (y).GetChild (0);
					GameObject resGoPSP = Instantiate (AssetMgr.GetInstance.m_objectSpine_Clesion) as GameObject;		
					resGoPSP.transform.SetParent (room);
					resGoPSP.transform.localEulerAngles = new Vector3 (0, 0, 0);
					resGoPSP.transform.localPosition = new Vector3 (0, -40f, 0);	
					var psp = resGoPSP.AddComponent<PersonClesion>();
					psp.m_creatOrDesHandler = ((PersonClearRoom)args [0]).SetPerson;
					psp.m_moveHandler = ((PersonClearRoom)args [0]).StartPerson;
					psp.SetState (SpineType.walk_1, ((PersonClearRoom)args [0]).m_skinName);
					psp.StartPerson (
						new ArrayList(){m_model.m_FirHotelBefos,
							m_model.m_FirHotelMidds,
							m_model.m_FirHotelBehis
						},
						HotelTypeInfo.Behi,x*4+y,
						HotelTypeInfo.Behi,-1,
						null,
						((PersonClearRoom)args[0]).m_lengTime);
					
				}
			}
		}

		/// <summary>
		/// Clearing is delegated entirely to the model.
		/// </summary>
		public void ResetAsset(){
			m_model.ResetClear ();
		}
        /// <summary>
        /// 设置酒店星级
        /// </summary>
        /// <param name="starLevel">Star level.</param>
		public void SetHotelStar(Hotel starLevel){
			UpGradeBack(starLevel);
			UpGradeBefo(starLevel);
			UpGradeMidd(starLevel);
			StartCoroutine(UpGradeBehi(starLevel));
		}
        /// <summary>
        /// 升级酒店级别
        /// </summary>
        /// <param name="starLevel">Star level.</param>
		public void UpGradeLevel(Hotel starLevel){
			// The model's level is incremented, and the starLevel argument then drives what gets
			// added, so callers pass the new level. For example, moving to Level2 adds the fifth
			// front object, one back object and scrollbar size 0.17, then rewires all views.
			m_model.m_starLevel++;
			UpGradeBack(starLevel,false);
			UpGradeBefo(starLevel,false);
			UpGradeMidd(starLevel,false);
			StartCoroutine(UpGradeBehi(starLevel,false));
		}

		void UpGradeBack(Hotel hotelLevel,bool init=true){
			m_hotelBackImgView.SetHotelStar (hotelLevel);
		}

		/// <summary>
		/// Adds exactly one front object per step, from Level1 to Level4. Level5 adds none, which
		/// matches UpdateObject building the same front objects for Level4 and Level5.
		/// </summary>
		void UpGradeBefo(Hotel hotelLevel,bool init=true){
			if (!init) {
				switch (hotelLevel)
				{
				case Hotel.Level1:
					SetFouHotel ();
					break;
				case Hotel.Level2:
					SetFivHotel ();
					break;
				case Hotel.Level3:
					SetSixHotel ();
					break;
				case Hotel.Level4:
					SetSevHotel ();
					break;
				default:
					break;
				}
			}
			m_hotelBeforeView.SetHotelStar (hotelLevel);
		}

		/// <summary>
		/// Only resizes the existing middle object; no new one is created.
		/// </summary>
		void UpGradeMidd(Hotel hotelLevel,bool init=true){
			if (!init) {
				switch (hotelLevel)
				{
				case Hotel.Level0:
					m_model.m_FirHotelMidds [0].GetComponent<Scrollbar> ().size = 0.3f;
					break;
				case Hotel.Level1:
					m_model.m_FirHotelMidds [0].GetComponent<Scrollbar> ().size = 0.22f;
					break;
				case Hotel.Level2:
					m_model.m_FirHotelMidds [0].GetComponent<Scrollbar> ().size = 0.17f;
					break;
				case Hotel.Level3:
					m_model.m_FirHotelMidds [0].GetComponent<Scrollbar> ().size = 0.15f;
					break;
				case Hotel.Level4:
					m_model.m_FirHotelMidds [0].GetComponent<Scrollbar> ().size = 0.13f;
					break;
				default:
					break;
				}
			}
			m_hotelMiddleView.SetHotelStar (hotelLevel);
		}

		/// <summary>
		/// On upgrade, the new back object must be wired before the behind view shows the new star.
		/// So the rerun of OnHotelInit is awaited, with dataStarted true so that StartData and
		/// person spawning do not restart.
		/// </summary>
		IEnumerator UpGradeBehi(Hotel hotelLevel,bool init=true){
			if (!init) {
				switch (hotelLevel)
				{
				case Hotel.Level1:
					AddFirBehiHotel ();
					break;
				case Hotel.Level2:
					AddFirBehiHotel ();
					break;
				case Hotel.Level3:
					AddFirBehiHotel ();
					break;
				case Hotel.Level4:
					AddFirBehiHotel ();
					break;
				case Hotel.Level0:
					break;
				default:
					break;
				}
				// OnHotelInit walks every front and back object again, not only the new one, and
				// then waits for the model's Refresh.
				yield return StartCoroutine(OnHotelInit (true));
			}
			m_hotelBehindView.SetHotelStar (hotelLevel);
		}
	}
}
