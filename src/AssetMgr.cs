/*
 * Keeps one shared instance whose public fields hold textures and prefabs loaded from Unity
 * Resources folders, grouped by the screens that use them: lock overlays, shop and floor buttons,
 * achievement icons, and room, character and loading prefabs. GetInstance creates the instance
 * lazily. Because the fields are instance field initializers, every Resources.Load call runs
 * during that first construction, not when a field is first read. Callers share the loaded
 * references, and nothing here unloads or reloads them.
 */
using UnityEngine;

public class AssetMgr
{
    /// <summary>
    /// Set on the first GetInstance read and never cleared, so every later read returns the same
    /// object with its already-loaded assets.
    /// </summary>
    private static AssetMgr m_instance;
    /// <summary>
    /// 获取实例
    /// </summary>
    public static AssetMgr GetInstance
    {
        get
        {
            // Only the first access constructs the object, and that construction runs every
            // Resources.Load in the field initializers below in one go.
            if (m_instance == null)
            {
                m_instance = new AssetMgr();
            }
            return m_instance;
        }
    }

    /// <summary>
    /// 加载资源
    /// </summary>
    static object LoadAssets(string path)
    {

        // Static because instance field initializers cannot reference instance members. The path
        // is relative to a Resources folder and has no file extension. Resources.Load returns null
        // when nothing is found, and casting null leaves the field null rather than throwing.
        return Resources.Load(path);
    }
      //全局遮挡
     public Texture m_textureBussinessSuoBac_UnLig = (Texture)LoadAssets("Textures/Picture/遮挡/BussinessLock");
     public Texture m_textureBussinessSuoBac_Lig = (Texture)LoadAssets("Textures/Back/icon/suolock");
     public Texture m_textureRoomSuoBac_UnLig = (Texture)LoadAssets("Textures/Picture/遮挡/RoomLock");
     public Texture m_textureRoomSuoBac_Lig = (Texture)LoadAssets("Textures/Picture/遮挡/锁");
     //按钮
     public Texture m_textureFirBac = (Texture)LoadAssets("Textures/Back/icon/back");
     public Texture m_textureZheBac = (Texture)LoadAssets("Textures/背景/zhedang");
     //closeshop按钮
     public Texture m_textureCloBac = (Texture)LoadAssets("Textures/Back/icon/closeingshop");
     //doorshop按钮
     public Texture m_textureDoofirBac = (Texture)LoadAssets("Textures/Back/icon/doorshopfir");
     public Texture m_textureDooSecBac = (Texture)LoadAssets("Textures/Back/icon/doorshopsec");
     public Texture m_textureLocBac = (Texture)LoadAssets("Textures/Back/icon/lockShop");

     //firshop按钮
     public Texture m_textureBac_Fir = (Texture)LoadAssets("Textures/Back/icon/firbac");
     public Texture m_textureBac_Sec = (Texture)LoadAssets("Textures/Back/icon/secbac");
     public Texture m_textureBac_Thi = (Texture)LoadAssets("Textures/Back/icon/thibac");
     public Texture m_textureBac_Fou = (Texture)LoadAssets("Textures/Back/icon/foubac");
     public Texture m_textureBac_Fiv = (Texture)LoadAssets("Textures/Back/icon/fivbac");

     //SecCityBeforeRoom按钮
     public Texture m_textureSecBac_Fir = (Texture)LoadAssets("Textures/Picture/cityback/floor/firbac");
     public Texture m_textureSecBac_Sec = (Texture)LoadAssets("Textures/Picture/cityback/floor/secbac");
     public Texture m_textureSecBac_Thi = (Texture)LoadAssets("Textures/Picture/cityback/floor/thibac");
     public Texture m_textureSecBac_Fou = (Texture)LoadAssets("Textures/Picture/cityback/floor/foubac");
     public Texture m_textureSecBac_Fiv = (Texture)LoadAssets("Textures/Picture/cityback/floor/fivbac");


     //成就
     public Texture m_textureAch_Fir = (Texture)LoadAssets("Textures/Picture/成就/icon1");
     public Texture m_textureAch_Sec = (Texture)LoadAssets("Textures/Picture/成就/icon2");
     public Texture m_textureAch_Thi = (Texture)LoadAssets("Textures/Picture/成就/icon3");
     public Texture m_textureAch_Fou = (Texture)LoadAssets("Textures/Picture/成就/icon4");
     public Texture m_textureAch_Fiv = (Texture)LoadAssets("Textures/Picture/成就/icon5");


     //预制件bot
     public GameObject m_objectFir_Befo = (GameObject)LoadAssets("Prefabs/BefoRoom/beforoom_fir_Before");
     public GameObject m_objectSec_Befo = (GameObject)LoadAssets("Prefabs/BefoRoom/beforoom_sec_Before");
     public GameObject m_objectThi_Befo = (GameObject)LoadAssets("Prefabs/BefoRoom/beforoom_thi_Before");
     public GameObject m_objectFou_Befo = (GameObject)LoadAssets("Prefabs/BefoRoom/beforoom_fou_Before");
     public GameObject m_objectFiv_Befo = (GameObject)LoadAssets("Prefabs/BefoRoom/beforoom_fiv_Before");
     public GameObject m_objectSix_Befo = (GameObject)LoadAssets("Prefabs/BefoRoom/beforoom_six_Before");
     public GameObject m_objectSev_Befo = (GameObject)LoadAssets("Prefabs/BefoRoom/beforoom_sev_Before");



     //预制件Spine
     public Object m_objectSpine_Clesion = (Object)LoadAssets("Prefabs/Person/fir_hotel/firhotel_spine_Clesion");
     public Object m_objectSpine_Persion = (Object)LoadAssets("Prefabs/Person/fir_hotel/firhotel_spine_Persion");
     public Object m_objectCook_Persion = (Object)LoadAssets("Prefabs/Person/fir_hotel/firhotel_cookperson");
     public Object m_objectDj_Persion = (Object)LoadAssets("Prefabs/Person/fir_hotel/firhotel_djperson");
     public Object m_objectGr_Persion = (Object)LoadAssets("Prefabs/Person/fir_hotel/firhotel_grperson");
     public Object m_objectJl_Persion = (Object)LoadAssets("Prefabs/Person/fir_hotel/firhotel_jlperson");
     public Object m_objectJs_Persion = (Object)LoadAssets("Prefabs/Person/fir_hotel/firhotel_jsperson");
     public Object m_objectLaladui_Persion = (Object)LoadAssets("Prefabs/Person/fir_hotel/firhotel_laladuiperson");
     public Object m_objectLife_Persion = (Object)LoadAssets("Prefabs/Person/fir_hotel/firhotel_lifeguard");

     //预制件SecCity
     public Object m_objectSecCityFir_Befo = (Object)LoadAssets("Prefabs/BefoRoom/secbeforoom_fir_Before");
     public Object m_objectSecCitySec_Befo = (Object)LoadAssets("Prefabs/BefoRoom/secbeforoom_sec_Before");
     public Object m_objectSecCityThi_Befo = (Object)LoadAssets("Prefabs/BefoRoom/secbeforoom_thi_Before");
     public Object m_objectSecCityFou_Befo = (Object)LoadAssets("Prefabs/BefoRoom/secbeforoom_fou_Before");
     public Object m_objectSecCityFiv_Befo = (Object)LoadAssets("Prefabs/BefoRoom/secbeforoom_fiv_Before");
     public Object m_objectSecCitySix_Befo = (Object)LoadAssets("Prefabs/BefoRoom/secbeforoom_six_Before");
     public Object m_objectSecCitySev_Befo = (Object)LoadAssets("Prefabs/BefoRoom/secbeforoom_sev_Before");
     //加载动画
     public Object m_objectSecCityLoad_Ing = (Object)LoadAssets("Prefabs/BefoRoom/secbeforoom_LoadingSpine");
}
