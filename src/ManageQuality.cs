/*
 * Applies a quality level to every terrain in the scene, to the main camera's far clip and to
 * anisotropic filtering. Start picks the level once from Config.Quality. Update runs a timer that
 * raises Config.refreshObjectQuality for one frame about once per second.
 */
using UnityEngine;

public class ManageQuality : MonoBehaviour {

	Vector3 PixelError_C ; // 200 100 50
	Vector3 BaseMapDistance_C ;//700 750 800
	Vector2 TreeDistance_C ;// 500 2000
	Vector2 TreeBillboard_C ;//20 40
	Vector2 TreeFadeBillboard_C ;//10 20
	Vector3 ObjectDistance_C ;//300 500 550
	Vector3 CameraDistance_C ; //1500 2500 2500
	Vector3 GrassDistance_C ;//0 0 150
	
	public float InitQuality = 1.0f ;

	Terrain[] allTerrain ;
	
	Camera mainCamera;

	float PixelError ;
	float BaseMapDistance ;
	float TreeDistance ;
	float TreeBillboard ;
	float TreeFadeBillboard ;
	float CameraDistance ;
	float ObjectDistance ;
	float GrassDistance ;
	bool Anisotropic ;
	
	/// <summary>
	/// Seconds between refresh flags; other scripts force an early refresh by setting
	/// Config.refreshObjectQualityTime above this, as ManageMission does with 999.
	/// </summary>
	float refreshObjectQualityPeriod = 1 ;
	
	void Awake()
	{
		Config.refreshObjectQualityTime = refreshObjectQualityPeriod;
		
		allTerrain = FindObjectsOfType<Terrain>();
		mainCamera = Camera.main;
		
		PixelError_C = new Vector3(200, 100 , 50 ) ;
		BaseMapDistance_C = new Vector3(700 , 750 , 800) ;
		TreeDistance_C = new Vector2(500 , 2000) ;
		TreeBillboard_C = new Vector2(20 , 40) ;
		TreeFadeBillboard_C = new Vector2(10 , 20) ;
		GrassDistance_C = new Vector3(0 , 0 , 150) ;
		ObjectDistance_C = new Vector3(300 , 500 , 550) ;
		CameraDistance_C = new Vector3(1500 , 2500 , 2500) ;
		Anisotropic = false ;
		
	}

	/// <summary>
	/// Config.Quality values -1, 0 and 1 map to 0, 0.5 and 1; any other value leaves the terrain
	/// and camera settings as they are.
	/// </summary>
	void Start()
	{
		if(Config.Quality == -1 )
		{
			SetQuality(0f) ;
		}
		if(Config.Quality == 0 )
		{
			SetQuality(0.5f) ;
		}
		if(Config.Quality == 1 )
		{
			SetQuality(1) ;
		}
		
	}

	// Update is called once per frame
	void Update () 
	{
		// After the timer passes the period the flag is true for one frame, then cleared on the
		// next, and the timer restarts from 0.
		Config.refreshObjectQualityTime += Time.deltaTime;
		if(Config.refreshObjectQualityTime > refreshObjectQualityPeriod )
		{
			Config.refreshObjectQuality = true;
			Config.refreshObjectQualityTime = 0 ;
		}
		else
		{
			if(Config.refreshObjectQuality ) Config.refreshObjectQuality = false ;
		}
	}
	
	
	public void SetQuality(float quality)
	{
		
		if(Config.DEBUG)Debug.Log("QUALITY : " + quality ) ;
		
		PixelError = GarnonoUtils.QualityToV3 ( PixelError_C ) ;
		BaseMapDistance = GarnonoUtils.QualityToV3 ( BaseMapDistance_C ) ;
		// Only the tree settings are interpolated by quality: at 0.5, tree distance is 1250,
		// billboard 30 and cross-fade 15. The Vector3 settings go through
		// GarnonoUtils.QualityToV3, which is not given quality.
		TreeDistance = Mathf.Lerp( TreeDistance_C.x , TreeDistance_C.y , quality) ;
		TreeBillboard = Mathf.Lerp( TreeBillboard_C.x , TreeBillboard_C.y , quality) ;
		TreeFadeBillboard = Mathf.Lerp( TreeFadeBillboard_C.x , TreeFadeBillboard_C.y , quality) ;
		GrassDistance = GarnonoUtils.QualityToV3 ( GrassDistance_C ) ;
		CameraDistance = GarnonoUtils.QualityToV3 ( CameraDistance_C ) ;
		ObjectDistance = GarnonoUtils.QualityToV3 (ObjectDistance_C) ;
		
		Anisotropic = true ;
		// Anisotropic filtering is on for quality 0.5 and above.
		if(quality < 0.5f)
		{
			Anisotropic = false ;
		}
		
		foreach(Terrain terrain in allTerrain)
		{
			terrain.heightmapPixelError = PixelError ;
			terrain.basemapDistance = BaseMapDistance ;
			terrain.treeDistance = TreeDistance ;
			terrain.treeBillboardDistance = TreeBillboard ;
			terrain.treeCrossFadeLength = TreeFadeBillboard ;
			
			// Grass detail is drawn at density 0.4 only when the grass distance is positive.
			if(GrassDistance > 0 )
			{
			    terrain.detailObjectDensity = 0.4f ;
			}
			else
			{
			    terrain.detailObjectDensity = 0 ;
			}
			
			terrain.detailObjectDistance = GrassDistance ;

		}
		
		Config.ObjectDistance = ObjectDistance ;
		
		mainCamera.farClipPlane = CameraDistance ;
		mainCamera.renderingPath = RenderingPath.Forward ;
		
		if(Anisotropic)
		{
			QualitySettings.anisotropicFiltering = AnisotropicFiltering.Enable ;
		}
		else
		{
			QualitySettings.anisotropicFiltering = AnisotropicFiltering.Disable ;
		}

	}
}
