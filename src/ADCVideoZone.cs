/// <summary>
/// Pairs a zone identifier string with a zone type, both set only by the constructor.
/// </summary>
public class ADCVideoZone
{
	public ADCVideoZoneType zoneType;

	public string zoneId = string.Empty;

	public ADCVideoZone(string newZoneId, ADCVideoZoneType newVideoZoneType)
	{
		this.zoneId = newZoneId;
		this.zoneType = newVideoZoneType;
	}
}
