/*
 * Draws a corner minimap that scrolls a map texture under a centered player icon turned with the
 * player's heading. On request it grows into a whole map showing each mission marker with its
 * number and stars. StartMe must run before Update or OnGUI do any work, because it finds the
 * player, ManageMission and the markers and sizes every rect. Step runs 0 for minimap, 1 growing,
 * 3 whole map and 2 shrinking. ManageMission sets isActive to hide the map during missions.
 */
using UnityEngine;

public class MapGui : MonoBehaviour {

	public float Speed = 10 ;
	
	public float ZoomMiniMap = 0.3f ;
	float ZoomMiniMapDIV2 ;
	
	Rect rectMap ;
	Rect rectMiniLevel ;
	Rect rectMiniPlayer ;
	Rect rectMiniMap ;
	float wMiniMap ;
	float wWholeMap ;
	
	float wFrom ;
	float currentW ;
	
	float wMiniPlayer ;
	float wWholePlayer ;
	float wWholeLevel ;
	float wStar ;
	
	Vector2 centerPlayer ;
	
	
	public Texture txtMap ;
	public Texture txtPlayer ;
	public Texture txtLevel ;
	public Texture txtStarOn  ;
	public Texture txtStarOff ;
	
	
	int Step ;
	
	float timeStep ;
	
	float ratioMap2D3D ;
	
	bool initFont ;
	
	Transform playerPosition ;
	StartMission[] allLevelPositions ;
	ManageMission manageMission ;
	
	GuiButtonRect myButton ;
	
	public bool isActive = true ;
    public int mapN;
    public GameObject garageButton;
	
	public void StartMe()
	{
		initFont = false ;
		isActive = true ;
		
		playerPosition = GameObject.Find("Player").transform ;
		manageMission = GameObject.Find("Missions").GetComponent<ManageMission>() ;
		
		allLevelPositions = GameObject.Find("Missions").GetComponentsInChildren<StartMission> () ;
		
		myButton = GetComponent<GuiButtonRect>() ;
		
		wMiniMap = myButton.myRect.width ;
		// The whole map is 3.3 times the button width, capped at the screen height.
		wWholeMap = Mathf.Min( Screen.height , wMiniMap * 3.3f ) ;
		
		wMiniPlayer = wMiniMap * 0.1f ;
		wWholePlayer = wWholeMap * 0.05f ;
		wWholeLevel = wWholeMap * 0.05f ;
		wStar = wWholeLevel * 0.6f ;
		
		// 3000 world units span the whole map; with wWholeMap at 600 the ratio is 0.2.
		ratioMap2D3D = wWholeMap / 3000f ;
		
		ZoomMiniMapDIV2 = ZoomMiniMap / 2 ;

		currentW = wMiniMap ;
		
		Step = 0 ;
		
		
		rectMap = new Rect(Screen.width - wMiniMap  , 0  , wMiniMap , wMiniMap);
		
		rectMiniPlayer = new Rect(rectMap.x + rectMap.width/2 - wMiniPlayer/2 , rectMap.y + rectMap.height/2 - wMiniPlayer/2  , wMiniPlayer , wMiniPlayer);
		centerPlayer = new Vector2( rectMiniPlayer.x + wMiniPlayer/2  , rectMiniPlayer.y + wMiniPlayer/2);
		
		
		rectMiniMap = new Rect(0 , 0 , ZoomMiniMap , ZoomMiniMap) ;
	}
	
	// Update is called once per frame
	void Update ()
	{
		// At Speed 10 timeStep reaches 1 in a tenth of a second; lerping from wFrom, the width
		// when the change was asked for, avoids a jump when the animation is reversed midway.
		if(Step == 1)
		{
			timeStep += Time.deltaTime * Speed ;
			if(timeStep < 1)
			{
				currentW = Mathf.Lerp( wFrom , wWholeMap , timeStep) ;
				
			}
			else
			{
				currentW = wWholeMap ;
				Step = 3 ;
			}
			rectMap = new Rect(Screen.width - currentW  , 0  , currentW , currentW);
		}
		
		if(Step == 2)
		{
			timeStep += Time.deltaTime * Speed ;
			if(timeStep < 1)
			{
				currentW = Mathf.Lerp( wFrom , wMiniMap , timeStep) ;
				
			}
			else
			{
				currentW = wMiniMap ;
				Step = 0 ;
			}
			rectMap = new Rect(Screen.width - currentW  , 0  , currentW , currentW);
		}
		
		
	}
	
	/// <summary>
	/// Ignored while isActive is false; the garage button stays hidden while the whole map is open.
	/// </summary>
	public void wholemapShow()
	{
		if(!isActive)return ;
		
		garageButton.SetActive(false);
		
		
		Step = 1 ;
		wFrom = currentW ;
		timeStep = 0 ;
		GetComponent<AudioSource>().Play();
	}
	
	public void wholemapHide()
	{
		if(!isActive)return ;
		
		garageButton.SetActive(true);
		Step = 2 ;
		wFrom = currentW ;
		timeStep = 0 ;
		GetComponent<AudioSource>().Play();
	}
	
	void OnGUI()
	{
		if(!isActive) return ;
		GUI.depth = 2 ;
		GUI.skin = Config.guiskin ;
		if(!initFont)
		{
			initFont = true ;
			// Set once on the shared skin style, scaled by Config.WidthRatio.
			GUI.skin.GetStyle("GameLabelMission").fontSize = Mathf.RoundToInt(10 * Config.WidthRatio ) ;
			
			
		}
		
		if(Step == 0 || Step == 2)
		{
			// ProjectionMap divided by wWholeMap gives a 0 to 1 texture coordinate, and
			// subtracting half the zoom centers a window of that width on the player: a player at
			// x 0 gives 0.5 - 0.15 = 0.35. Texture coordinates run upward, so z is used as is here
			// but negated for the GUI rects below, whose y runs downward.
			rectMiniMap.x = ProjectionMap(playerPosition.position.x) /wWholeMap - ZoomMiniMapDIV2;
			rectMiniMap.y = ProjectionMap(playerPosition.position.z) /wWholeMap - ZoomMiniMapDIV2;
			
			GUI.DrawTextureWithTexCoords(rectMap , txtMap , rectMiniMap , true);
			
			Vector3 euler = playerPosition.eulerAngles ;
			// The rotation applies to every later draw in this OnGUI call, so the player icon is
			// drawn last.
			GUIUtility.RotateAroundPivot(euler.y , centerPlayer);
			
			GUI.DrawTexture(rectMiniPlayer , txtPlayer);
		}
		else if(Step == 3 || Step == 1)
		{
			GUI.DrawTexture(rectMap , txtMap);
			if(Step == 3)
			{
				Rect rmi = new Rect(0,0,wWholeLevel , wWholeLevel);
				foreach(StartMission ta in allLevelPositions)
				{
					
					rmi.x = rectMap.x + ProjectionMap(ta.transform.position.x) - wWholeLevel/2;
					rmi.y = rectMap.y + ProjectionMap(-ta.transform.position.z) - wWholeLevel/2;
					
                    // On map 1 the markers with IDs 18 and 11 are shifted by 30% of the marker
                    // size.
                    if(mapN == 1)
                    {
                        if(ta.ID == 18)
                        {
                            rmi.y += rmi.height * 0.3f;
                        }
                        if(ta.ID == 11)
                        {
                            rmi.x += rmi.height * 0.3f;
                            rmi.y -= rmi.height * 0.3f;
                        }
                    }
                    
					GUI.DrawTexture(rmi , txtLevel);
					
					GUI.Label( new Rect( rmi.x , rmi.y + rmi.height *0.1f , rmi.width , wStar ) , FPLocalization.Instance.NumberToLocalizedString(ta.nbMission.ToString()),"GameLabelMission");
					
					int missionIndex = GarnonoUtils.MissionGetPosFromId(ta.ID);
					Rect rs = new Rect(0,0,wStar,wStar);
					
					rs.y = rmi.y + rmi.height*0.6f ;
					rs.x = rmi.x + rmi.width/2 - wStar*1.5f;
					// Stars fill left, then middle, then right: the left star lights above 0, the
					// middle above 1 and the right above 2.
					if( manageMission.tabStar[missionIndex] > 0 )
					{
						GUI.DrawTexture(rs , txtStarOn);
					}
					else
					{
						GUI.DrawTexture(rs , txtStarOff);
					}
					
					rs.x = rmi.x + rmi.width/2 + wStar*0.5f;
					if( manageMission.tabStar[missionIndex] > 2 )
					{
						GUI.DrawTexture(rs , txtStarOn);
					}
					else
					{
						GUI.DrawTexture(rs , txtStarOff);
					}
					
					rs.x = rmi.x + rmi.width/2 - wStar/2;
					if( manageMission.tabStar[missionIndex] > 1 )
					{
						GUI.DrawTexture(rs , txtStarOn);
					}
					else
					{
						GUI.DrawTexture(rs , txtStarOff);
					}
					
					
					
					
				}
				
				
				Rect rmp = new Rect( rectMap.x + ProjectionMap(playerPosition.position.x) - wWholePlayer/2  , rectMap.y + ProjectionMap(-playerPosition.position.z) - wWholePlayer/2 , wWholePlayer , wWholePlayer);
					GUIUtility.RotateAroundPivot(playerPosition.eulerAngles.y , new Vector2(rmp.x + wWholePlayer/2 , rmp.y + wWholePlayer/2) );
				GUI.DrawTexture( rmp , txtPlayer);
				
				
			}
			
		}
	}
	
	/// <summary>
	/// Maps a world coordinate to map pixels with the world origin at the map's center: with
	/// wWholeMap 600 and ratio 0.2, x 1000 gives 200 + 300 = 500.
	/// </summary>
	float ProjectionMap(float v)
	{
		return v * ratioMap2D3D + ( wWholeMap / 2 ) ;
	}
	
}
