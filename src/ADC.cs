/*
 * Pairs a video zone identifier with whether that zone's videos are incentivized or not.
 */
using UnityEngine;

public enum ADCVideoZoneType {    
	VIDEO_TYPE_INCENTIVIZED,
	VIDEO_TYPE_NON_INCENTIVIZED
}

public class ADCVideoZone {
	
	public ADCVideoZoneType zoneType;
	public string zoneId = string.Empty;
	
	public ADCVideoZone (string newZoneId, ADCVideoZoneType newVideoZoneType){
		zoneId = newZoneId;
		zoneType = newVideoZoneType;
	}
	
 
}
