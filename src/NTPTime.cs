using UnityEngine;
using System;
using System.Collections;
using System.Net.Http;
using System.Threading.Tasks;

/// <summary>
/// Asks a time page for the current time, read from its HTTP Date header.
/// </summary>
public class NTPTime : MonoBehaviour {

	public static NTPTime Instance;

	public string timeUrl;

	public bool isReady;

	void Awake()
	{
		Instance = this;
	}

	/// <summary>
	/// Answers on the frame loop: (true, the page's UTC time), or (false, now) with no address or
	/// no answer.
	/// </summary>
	public void GetWWWTime(Action<bool, DateTime> callback)
	{
		StartCoroutine(CoGetWWWTime(callback));
	}

	IEnumerator CoGetWWWTime(Action<bool, DateTime> callback)
	{
		if(string.IsNullOrEmpty(timeUrl))
		{
			callback(false, DateTime.Now);
			yield break;
		}
		HttpClient client = new HttpClient();
		client.Timeout = TimeSpan.FromSeconds(5);
		Task<HttpResponseMessage> request = client.GetAsync(timeUrl);
		while(!request.IsCompleted)
		{
			yield return null;
		}
		if(request.IsCompletedSuccessfully && request.Result.Headers.Date.HasValue)
		{
			isReady = true;
			callback(true, request.Result.Headers.Date.Value.UtcDateTime);
		}
		else
		{
			callback(false, DateTime.Now);
		}
		client.Dispose();
	}
}
