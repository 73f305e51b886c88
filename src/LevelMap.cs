/*
 * Draws a minimap. Each frame, the player, a set of animal areas and three home dens are placed as
 * UI blips on a map RectTransform by their horizontal offset from the terrain's origin. Start
 * fills the area and home fields by finding tagged scene objects and matching their names; the
 * terrain, map and blip references come from the Inspector. OnEnable clears a flag so the first
 * Update after each enable also scrolls the map's parent ScrollRect to the player's blip.
 */
using UnityEngine;

public class LevelMap : MonoBehaviour {

	public Transform TerrainObject, Player; //Reference to Terrain & Player.
	/// <summary>
	/// Fields that Start does not match keep their Inspector value. Update uses every one of them
	/// without a check, so each must be set by the time it runs.
	/// </summary>
	public Transform StagArea ,EagleArea, DeerArea,RabbitArea, GazelleArea, WildDogArea, ElephantArea,CrocoDileArea,FoxArea,Fox1Area,Fox2Area,LeopardArea,BoarArea,WolfArea,SeagullArea,CheetehArea,GoatArea;
	public Transform Home1,Home2,Home3;
    public RectTransform Map,PlayerBlip;
    public RectTransform stagBlip,eagleBlip,DeerBlip,RabbitBlip, GazelleBlip, WildDogBlip, ElephantBlip,CrocoDileBlip,FoxBlip,Fox1Blip,Fox2Blip,LeopardBlip,BoarBlip,WolfBlip,SeagullBlip,CheetehBlip,goatBlip;
    public RectTransform homeBlip1,homeBlip2,homeBlip3;

	float xPosition,yPosition;//The 0~1 Ratio Value of the player's x & y position.
	/// <summary>
	/// False until the first Update after an enable has scrolled the view to the player.
	/// </summary>
	bool setPlayer;
	void Start () {

		Player = GameObject.FindWithTag ("Player").transform;

		// Only active objects tagged "Area" are found. Names are matched exactly and
		// case-sensitively, unmatched names are skipped, and a later object with a repeated name
		// replaces an earlier one.
		GameObject[] areas = GameObject.FindGameObjectsWithTag ("Area");
		foreach(GameObject g in areas)
		{
			switch (g.name) {
			case("StagArea"): 
				{
					StagArea = g.transform;
					break;
				}
			case("EagleArea"): 
				{
					EagleArea = g.transform;
					break;
				}
			case("DeerArea"): 
				{
					DeerArea = g.transform;
					break;
				}
			case("RabbitArea"): 
				{
					RabbitArea = g.transform;
					break;
				}
			case("GazelleArea"): 
				{
					GazelleArea = g.transform;
					break;
				}
			case("wilddogArea"): 
				{
					WildDogArea = g.transform;
					break;
				}
			case("ElephantArea"): 
				{
					ElephantArea = g.transform;
					break;
				}
			case("CROCODILEArea"): 
				{
				CrocoDileArea = g.transform;
				break;
				}
			case("FoxArea"): 
				{
					FoxArea = g.transform;
					break;
				}
			case("FoxArea1"): 
				{
					Fox1Area = g.transform;
					break;
				}
			case("FoxArea2"): 
				{
					Fox2Area = g.transform;
					break;
				}
				
			case("LeopardArea"): 
				{
					LeopardArea = g.transform;
					break;
				}
				
			// An object named "PolarBearArea" fills BoarArea, and below it "CougerArea" fills
			// CheetehArea; the blips follow those fields, so renaming a scene object means
			// changing the matching case here.
			case("PolarBearArea"): 
				{
					BoarArea = g.transform;
					break;
				}
			case("WolfArea"): 
				{
					WolfArea = g.transform;
					break;
				}
			case("SeagullArea"): 
				{
					SeagullArea = g.transform;
					break;
				}
				
			
			case("GoatArea"): 
				{
					GoatArea = g.transform;
					break;
				}
			case("CougerArea"): 
				{
					CheetehArea = g.transform;
					break;
				}
				
			
			}
		}
		// Home1 to Home3 come from objects tagged "DenArea" and named DenArea2, DenArea3 and
		// DenArea4, in that order.
		GameObject[] den = GameObject.FindGameObjectsWithTag ("DenArea");
		foreach(GameObject g in den)
		{
			switch (g.name) {
			case("DenArea2"): 
				{
					Home1 = g.transform;
					break;
				}
			case("DenArea3"): 
				{
					Home2 = g.transform;
					break;
				}
			case("DenArea4"): 
				{
					Home3 = g.transform;
					break;
				}
				
			}
		}
	}
	
	/// <summary>
	/// Runs each time the map is enabled, so the scroll step repeats whenever the map is reopened.
	/// </summary>
	void OnEnable(){
		
		setPlayer = false;
	}
	
	/// <summary>
	/// Every marker uses the same formula: world x and z offsets from the terrain, divided by 2000
	/// and scaled by the map's width and height, so 2000 world units span the full map in each
	/// direction. World y is ignored.
	/// </summary>
	void Update () {

		//Player Blip
		xPosition = Player.position.x - TerrainObject.position.x; yPosition = Player.position.z - TerrainObject.position.z; //Get player's position
		// For example, a player 500 units in x and 1000 in z from the terrain origin, on a 1000 by
		// 800 map, lands at (250, 400) in the map's local space.
		PlayerBlip.localPosition = new Vector3(xPosition / 2000 * Map.rect.width, yPosition / 2000 * Map.rect.height, 0f); //Set Position
		// The cone turns by the negated yaw because Unity's yaw grows clockwise seen from above
		// while a UI z rotation grows counterclockwise, so turning right turns the cone clockwise
		// on the map.
		PlayerBlip.GetChild(0).GetComponent<RectTransform>().localEulerAngles = new Vector3(0f, 0f, -Player.eulerAngles.y); //Rotate View Cone
		// The blip itself stays unrotated, so only its child cone shows the heading.
		PlayerBlip.localEulerAngles = new Vector3(0f, 0f, 0f);

		// Each area block reads one area field and writes its matching blip, with the same
		// placement as the player and no rotation.
		xPosition = StagArea.position.x - TerrainObject.position.x; yPosition = StagArea.position.z - TerrainObject.position.z;
		stagBlip.localPosition = new Vector3(xPosition / 2000 * Map.rect.width, yPosition / 2000 * Map.rect.height, 0f); //Set Position
		stagBlip.localEulerAngles = new Vector3(0f, 0f, 0f);
		
		xPosition = EagleArea.position.x - TerrainObject.position.x; yPosition = EagleArea.position.z - TerrainObject.position.z;
		eagleBlip.localPosition = new Vector3(xPosition / 2000 * Map.rect.width, yPosition / 2000 * Map.rect.height, 0f); //Set Position
		eagleBlip.localEulerAngles = new Vector3(0f, 0f, 0f);

		xPosition = DeerArea.position.x - TerrainObject.position.x; yPosition = DeerArea.position.z - TerrainObject.position.z;
		DeerBlip.localPosition = new Vector3(xPosition / 2000 * Map.rect.width, yPosition / 2000 * Map.rect.height, 0f); //Set Position
		DeerBlip.localEulerAngles = new Vector3(0f, 0f, 0f);
		
		xPosition = RabbitArea.position.x - TerrainObject.position.x; yPosition = RabbitArea.position.z - TerrainObject.position.z;
		RabbitBlip.localPosition = new Vector3(xPosition / 2000 * Map.rect.width, yPosition / 2000 * Map.rect.height, 0f); //Set Position
		RabbitBlip.localEulerAngles = new Vector3(0f, 0f, 0f);


		xPosition = GazelleArea.position.x - TerrainObject.position.x; yPosition = GazelleArea.position.z - TerrainObject.position.z;
		GazelleBlip.localPosition = new Vector3(xPosition / 2000 * Map.rect.width, yPosition / 2000 * Map.rect.height, 0f); //Set Position
		GazelleBlip.localEulerAngles = new Vector3(0f, 0f, 0f);
		
		xPosition = WildDogArea.position.x - TerrainObject.position.x; yPosition = WildDogArea.position.z - TerrainObject.position.z;
		WildDogBlip.localPosition = new Vector3(xPosition / 2000 * Map.rect.width, yPosition / 2000 * Map.rect.height, 0f); //Set Position
		WildDogBlip.localEulerAngles = new Vector3(0f, 0f, 0f);

		xPosition = ElephantArea.position.x - TerrainObject.position.x; yPosition = ElephantArea.position.z - TerrainObject.position.z;
		ElephantBlip.localPosition = new Vector3(xPosition / 2000 * Map.rect.width, yPosition / 2000 * Map.rect.height, 0f); //Set Position
		ElephantBlip.localEulerAngles = new Vector3(0f, 0f, 0f);

		xPosition = CrocoDileArea.position.x - TerrainObject.position.x; yPosition = CrocoDileArea.position.z - TerrainObject.position.z;
		CrocoDileBlip.localPosition = new Vector3(xPosition / 2000 * Map.rect.width, yPosition / 2000 * Map.rect.height, 0f); //Set Position
		CrocoDileBlip.localEulerAngles = new Vector3(0f, 0f, 0f);

		xPosition = FoxArea.position.x - TerrainObject.position.x; yPosition = FoxArea.position.z - TerrainObject.position.z;
		FoxBlip.localPosition = new Vector3(xPosition / 2000 * Map.rect.width, yPosition / 2000 * Map.rect.height, 0f); //Set Position
		FoxBlip.localEulerAngles = new Vector3(0f, 0f, 0f);

		xPosition = Fox1Area.position.x - TerrainObject.position.x; yPosition = Fox1Area.position.z - TerrainObject.position.z;
		Fox1Blip.localPosition = new Vector3(xPosition / 2000 * Map.rect.width, yPosition / 2000 * Map.rect.height, 0f); //Set Position
		Fox1Blip.localEulerAngles = new Vector3(0f, 0f, 0f);

		xPosition = Fox2Area.position.x - TerrainObject.position.x; yPosition = Fox2Area.position.z - TerrainObject.position.z;
		Fox2Blip.localPosition = new Vector3(xPosition / 2000 * Map.rect.width, yPosition / 2000 * Map.rect.height, 0f); //Set Position
		Fox2Blip.localEulerAngles = new Vector3(0f, 0f, 0f);

		xPosition = LeopardArea.position.x - TerrainObject.position.x; yPosition = LeopardArea.position.z - TerrainObject.position.z;
		LeopardBlip.localPosition = new Vector3(xPosition / 2000 * Map.rect.width, yPosition / 2000 * Map.rect.height, 0f); //Set Position
		LeopardBlip.localEulerAngles = new Vector3(0f, 0f, 0f);

		xPosition = BoarArea.position.x - TerrainObject.position.x; yPosition = BoarArea.position.z - TerrainObject.position.z;
		BoarBlip.localPosition = new Vector3(xPosition / 2000 * Map.rect.width, yPosition / 2000 * Map.rect.height, 0f); //Set Position
		BoarBlip.localEulerAngles = new Vector3(0f, 0f, 0f);

		xPosition = WolfArea.position.x - TerrainObject.position.x; yPosition = WolfArea.position.z - TerrainObject.position.z;
		WolfBlip.localPosition = new Vector3(xPosition / 2000 * Map.rect.width, yPosition / 2000 * Map.rect.height, 0f); //Set Position
		WolfBlip.localEulerAngles = new Vector3(0f, 0f, 0f);

		xPosition = SeagullArea.position.x - TerrainObject.position.x; yPosition = SeagullArea.position.z - TerrainObject.position.z;
		SeagullBlip.localPosition = new Vector3(xPosition / 2000 * Map.rect.width, yPosition / 2000 * Map.rect.height, 0f); //Set Position
		SeagullBlip.localEulerAngles = new Vector3(0f, 0f, 0f);


		xPosition = CheetehArea.position.x - TerrainObject.position.x; yPosition = CheetehArea.position.z - TerrainObject.position.z;
		CheetehBlip.localPosition = new Vector3(xPosition / 2000 * Map.rect.width, yPosition / 2000 * Map.rect.height, 0f); //Set Position
		CheetehBlip.localEulerAngles = new Vector3(0f, 0f, 0f);

		xPosition = GoatArea.position.x - TerrainObject.position.x; yPosition = GoatArea.position.z - TerrainObject.position.z;
		goatBlip.localPosition = new Vector3(xPosition / 2000 * Map.rect.width, yPosition / 2000 * Map.rect.height, 0f); //Set Position
		goatBlip.localEulerAngles = new Vector3(0f, 0f, 0f);

		// The home blips place the dens found in the second loop of Start.
		xPosition = Home1.position.x - TerrainObject.position.x; yPosition = Home1.position.z - TerrainObject.position.z;
		homeBlip1.localPosition = new Vector3(xPosition / 2000 * Map.rect.width, yPosition / 2000 * Map.rect.height, 0f); //Set Position
		homeBlip1.localEulerAngles = new Vector3(0f, 0f, 0f);

		xPosition = Home2.position.x - TerrainObject.position.x; yPosition = Home2.position.z - TerrainObject.position.z;
		homeBlip2.localPosition = new Vector3(xPosition / 2000 * Map.rect.width, yPosition / 2000 * Map.rect.height, 0f); //Set Position
		homeBlip2.localEulerAngles = new Vector3(0f, 0f, 0f);

		xPosition = Home3.position.x - TerrainObject.position.x; yPosition = Home3.position.z - TerrainObject.position.z;
		homeBlip3.localPosition = new Vector3(xPosition / 2000 * Map.rect.width, yPosition / 2000 * Map.rect.height, 0f); //Set Position
		homeBlip3.localEulerAngles = new Vector3(0f, 0f, 0f);








		// Runs once per enable, after the blips above have been placed this frame.
		if(!setPlayer)
		{
			// Refreshes Player from its tag before scrolling; the blip placed above this frame
			// still used the earlier reference.
			Player = GameObject.FindWithTag ("Player").transform;
			// Normalized scroll is the blip's anchored position over the map size, so y 200 on an
			// 800-high map gives 0.25. The map's parent must carry a ScrollRect, or GetComponent
			// returns null and this throws.
			Map.parent.GetComponent<UnityEngine.UI.ScrollRect>().verticalNormalizedPosition = PlayerBlip.anchoredPosition.y / Map.rect.height;
			// Same ratio horizontally: x 300 on a 1000-wide map gives 0.3.
			Map.parent.GetComponent<UnityEngine.UI.ScrollRect>().horizontalNormalizedPosition = PlayerBlip.anchoredPosition.x / Map.rect.width;
			// Keeps later frames from pulling the view back to the player until the next enable.
			setPlayer = true;

		}

	}
}
