namespace ZALDAREX.Casino
{
	using Game.Net;
	using Newtonsoft.Json;
	using System.Collections;

	public class Http_Slots : Http_Default
	{
	}
}
