namespace ZALDAREX.Casino
{
	using Game.Net;
	using Newtonsoft.Json;
	using System.Collections;

	public class Http_Login : Http_Default
	{
	}
}
