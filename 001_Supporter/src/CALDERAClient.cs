/*
 * Queues HTTP requests to a CALDERA API server and runs them from a fixed number of Unity
 * coroutines, signing POST bodies with HMAC headers and reporting each outcome through up to two
 * callbacks. A caller constructs the client with the API base URL and service ID, calls
 * SetDeviceID before SetServiceKey because the device ID is folded into the derived private key,
 * and then calls Resume to start the worker coroutines. Requests are pooled CALDERAElement objects
 * filled by chained setters and handed to Enq. A worker dequeues each one, builds a WWW in
 * GenerateWWW, polls it once per frame for completion or timeout, and then resets the element and
 * returns it to the pool. FreeManagedObjects stops the workers and drops the pool and the pending
 * queue.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Security.Cryptography;
using SimpleJSON;

/// <summary>
/// 
/// *.cs file only.
/// 
/// Unity3D based CALDERA api http library
/// 	+ coroutine cal on MonoBehaviour.
/// 
/// </summary>
public class CALDERAClient : CBaseDisposable
{
	/// <summary>
	/// CALDERA api server 최대 connection 수 (생성할 네트워크 스레드 수) 
	/// </summary>
	private int _maxThread = 4;
	/// <summary>
	/// CALDERA 서버 URL
	/// </summary>
	private string _apiURL = "http://dev.caldera.example/api/Mobile/";
	/// <summary>
	/// CALDERA 요청 서비스 ID
	/// </summary>
	private string _serviceID = "YOUR_SERVICE_ID";
	/// <summary>
	/// 디바이스 아이디
	/// </summary>
	private string _deviceId = string.Empty;
	/// <summary>
	/// base64(service key) 값
	/// </summary>
	private string _public_key = string.Empty;
	/// <summary>
	/// AES256(service id + device id + base64(service key)) 값의 해시
	/// </summary>
	private string _private_key = string.Empty;

	/// <summary>
	/// Gate shared by Resume, Suspend and every worker: Resume starts workers only while it is
	/// false, and each worker keeps polling the queue while it stays true.
	/// </summary>
	private bool m_threadRun = false;
	/// <summary>
	/// CALDERAElement를 저장하는 큐
	/// </summary>
	private Queue<CALDERAElement> m_queue = null;
	/// <summary>
	/// 실행 중인 통신 스레드 코루틴 목록
	/// </summary>
	private List<Coroutine> m_threads = new List<Coroutine>();

	/// <summary>
	/// Unix epoch in UTC; GenerateWWW subtracts it from the current UTC time and truncates to whole
	/// seconds, so a difference of 100.9 seconds is sent as "100".
	/// </summary>
	private DateTime epoc = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

	/// <summary>
	/// CALDERACallback delegate의 파라미터로 쓰일 api 호출 결과 값
	/// </summary>
	public enum RESULT : int {
		/// <summary>
		/// Passed to the callbacks together with the response text.
		/// </summary>
		SUCCESS 	= 0,
		/// <summary>
		/// Passed with the WWW error text when the request finishes with an error.
		/// </summary>
		GENERAL_FAIL= -1,
		/// <summary>
		/// Passed when the element's timeout elapsed with no retries left; the text names the
		/// request URL.
		/// </summary>
		TIME_OUT 	= -2,
	}
	/// <summary>
	/// CALDERAElement.SetCallback()의 파라미터로 쓰일 callback delegate
	/// </summary>
	public delegate void CALDERACallback(RESULT result, string aText);

	#region CALDERAClient 생성자, 소멸자 등

	public CALDERAClient()
	{
	}

	/// <summary>
	/// CALDERAClient 생성자
	/// </summary>
	/// <param name="aAPIurl">API 서버 uri</param>
	/// <param name="aServiceID">서비스 ID</param>
	public CALDERAClient(string aAPIurl, string aServiceID)
	{
		_apiURL		= aAPIurl;
		_serviceID	= aServiceID;
	}
	/// <summary>
	/// CALDERAClient 생성자
	/// </summary>
	/// <param name="aAPIurl">API 서버 uri</param>
	/// <param name="aServiceID">서비스 ID</param>
	/// <param name="aMaxThread">통신 스레드 생성 수</param>
	public CALDERAClient(string aAPIurl, string aServiceID, int aMaxThread)
	{
		_apiURL		= aAPIurl;
		_serviceID	= aServiceID;
		// Number of worker coroutines Resume starts; zero or less starts none, so queued requests
		// would never be sent.
		_maxThread	= aMaxThread;
	}

	/// <summary>
	/// API 통신 스레드 리쥼
	/// </summary>
	public void Resume()
	{
		// Repeated calls while running are ignored, so workers are never started twice.
		if (!m_threadRun)
		{
			m_threadRun = true;

			// The queue is created lazily here, so Enq drops every request made before the first
			// Resume.
			if (m_queue == null) {
				m_queue = new Queue<CALDERAElement>();
			}

			for (int i = 0; i < _maxThread; ++i)
			{
				// Workers are coroutines hosted on NativePluginManager.Instance, so they run on
				// the Unity main thread and advance once per frame; their handles are kept so
				// Suspend can stop them.
				m_threads.Add(NativePluginManager.Instance.StartCoroutine(CALDERAThread(i)));
			}
		}
	}
	/// <summary>
	/// API 통신 스레드 중지
	/// </summary>
	public void Suspend()
	{
		if (m_threadRun)
		{
			m_threadRun = false;

			for (int i = 0; i < m_threads.Count; ++i)
			{
				if (m_threads[i] != null) NativePluginManager.Instance.StopCoroutine(m_threads[i]);
			}
			// Elements still waiting in the queue stay there and are picked up after the next
			// Resume.
			m_threads.Clear();
		}
	}

	/// <summary>
	/// 클라이언트의 고유한 값의 디바이스 ID 설정
	/// </summary>
	/// <param name="strID">디바이스 ID</param>
	public void SetDeviceID(string strID)
	{
		// Must be set before SetServiceKey, because the private key is derived from it at that
		// call; it is also sent as the uuid header and mixed into every HMAC.
		_deviceId = strID;
	}

	/// <summary>
	/// 서비스 key 값을 base64 한 값으로 public key 를 설정하고,
	/// 					서비스 id + device id + public key 를 AES256 암호화 한 값의 해시로 private key 를 설정
	/// </summary>
	/// <param name="serviceKey"></param>
	public void SetServiceKey(string serviceKey)
	{
		// The public key is the Base64 of the UTF-8 bytes of the service key; it is sent as the
		// service_key header and is also the AES key used below.
		_public_key = Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(serviceKey));

		// Joined as "serviceID|deviceID|publicKey"; if the device ID is still empty the middle
		// part is empty, so this must be called again after SetDeviceID changes it.
		string strTemp = string.Join("|", new string[] { _serviceID, _deviceId, _public_key });

		// The AES ciphertext is hashed to form the key that GenerateWWW uses for HMAC-SHA256
		// signing.
		_private_key = Hashing.GetHashKeyByUniqueValue(AESCryptographyHelper.Encrypt(strTemp, _public_key));
	}
	#endregion //CALDERAClient 생성자, 소멸자 등

	/// <summary>
	/// CALDERAClient 소멸자
	/// </summary>
	protected override void FreeManagedObjects()
	{
		// Workers are stopped first so no coroutine dequeues or returns elements while the pool
		// and queue are torn down.
		Suspend();

		// Clear is static, so this empties the element pool shared by every client instance.
		CALDERAElement.Clear();

		if (m_queue != null) {
			ClearQueue();
			m_queue = null;
		}
	}

	/// <summary>
	/// WWW 객체 생성 함수
	/// </summary>
	/// <returns>WWW 객체</returns>
	/// <param name="element">CALDERAElement</param>
	/// <param name="postHeader">Http header</param>
	private WWW GenerateWWW(CALDERAElement element, Dictionary<string, string> postHeader) {
		WWW www = null;
		if (element == null || postHeader == null)
		{
			throw new ArgumentNullException();
		}
		
		// The URL is base URL + controller + accumulated "/value" segments, e.g. base + "User" +
		// "/5/a".
		string url = _apiURL + element.m_Controller + element.m_URIParams;
		// A request with no body parameters is sent as a plain GET with no auth headers; any
		// AddBodyParam call turns it into a POST.
		if (element.bodyParams == null)
		{
			Debug.Log("CALDERAClient url:"+url+" Header ContentType:"+postHeader["Content-Type"]);
			// GET으로 통신
			www = new WWW(url);
		}
		else
		{
			// POST로 통신
			{
				Debug.Log("bodyParams = " + element.bodyParams.ToString());

				// Missing auth headers are first added as placeholders so the indexer assignments
				// below always hit existing keys; the dictionary belongs to the calling worker and
				// is rewritten for every request it sends.
				if (!element.m_SkipHMACAuth) {

					if(!postHeader.ContainsKey("service_id"))
					{
						postHeader.Add("service_id", _serviceID);
					}
					if(!postHeader.ContainsKey("service_key"))
					{
						postHeader.Add("service_key", _public_key);
					}
					if(!postHeader.ContainsKey("nonce"))
					{
						postHeader.Add("nonce", "");
					}
					if(!postHeader.ContainsKey("timestamp"))
					{
						postHeader.Add("timestamp", "");
					}
					if(!postHeader.ContainsKey("uuid"))
					{
						postHeader.Add("uuid", _deviceId);
					}
					if(!postHeader.ContainsKey("hmac"))
					{
						postHeader.Add("hmac", "");
					}
					string encodingStr = string.Empty;
					string TEncodingStr = string.Empty;
					using(var md5 = new MD5CryptoServiceProvider())
					{
						// The body digest is the Base64 of the MD5 of the UTF-8 JSON text, the
						// same text that is sent as the POST body.
						encodingStr = Convert.ToBase64String(md5.ComputeHash(System.Text.Encoding.UTF8.GetBytes(element.bodyParams.ToString())));
					}
					// A fresh GUID nonce and timestamp are made on every call, so a retried
					// request gets a new signature.
					postHeader["nonce"] = System.Guid.NewGuid().ToString();
					postHeader["timestamp"] = (long)(DateTime.UtcNow - epoc).TotalSeconds + "";
					// The string to sign joins, with no separators: body digest, method word,
					// nonce, device ID, full URL, service ID, public key and timestamp.
					TEncodingStr = string.Format("{0}{1}{2}{3}{4}{5}{6}{7}", encodingStr, string.IsNullOrEmpty(encodingStr) ? "GET":"POST", postHeader["nonce"], _deviceId, url, _serviceID, _public_key, postHeader["timestamp"]);
					// Signed with HMAC-SHA256 keyed by the private key from SetServiceKey, so
					// SetServiceKey must run before any signed request.
					postHeader["hmac"] = Hashing.GetHashHMACSHA256OfString(TEncodingStr, _private_key);
				} else {
					// delete
					if(postHeader.ContainsKey("service_id"))
					{
						// For unsigned requests, the signing headers left by an earlier signed
						// request on the same worker are removed; service_key and uuid stay and
						// are still sent.
						postHeader.Remove("service_id");
					}
					if(postHeader.ContainsKey("nonce"))
					{
						postHeader.Remove("nonce");
					}
					if(postHeader.ContainsKey("timestamp"))
					{
						postHeader.Remove("timestamp");
					}
					if(postHeader.ContainsKey("hmac"))
					{
						postHeader.Remove("hmac");
					}
				}

				Debug.Log("CALDERAClient url:"+url+" Header ContentType:"+postHeader["Content-Type"]);

				// Supplying body bytes makes WWW issue a POST with these headers.
				www = new WWW(url, System.Text.Encoding.UTF8.GetBytes(element.bodyParams.ToString()), postHeader);
			}
		}
		
		return www;
	}

	/// <summary>
	/// 요청 큐에 들어 있는 CALDERAElement 처리하는 스레드 코루틴 함수
	/// </summary>
	/// <param name="threadOrder">Thread order.</param>		
	private IEnumerator CALDERAThread(int threadOrder)
	{
		m_threadRun = true;
			
		CALDERAElement	element 		= null;
		DateTime 	requestTime 	= DateTime.Now;
		bool		requestTimeOut	= false;

		// Each worker owns its header dictionary, so workers never share mutable headers;
		// Content-Type is JSON for every request.
		Dictionary<string, string> apiPostHeader = new Dictionary<string, string>(); // WWW 요청에 사용될 post header

		// 서비스 ID, nonce, timestamp, hash 등의 값은 공통이므로 스레드 초기화에서 만든다.
		//service_id,nonce,timestamp,hmac
		apiPostHeader.Add("service_id", _serviceID);
		apiPostHeader.Add("nonce", "");
		apiPostHeader.Add("timestamp", "");
		apiPostHeader.Add("hmac", "");
		apiPostHeader.Add("Content-Type", "application/json");
		while(m_threadRun)
		{
			if (m_queue != null) {
				// Drains the whole queue, but each request is awaited frame by frame inside this
				// loop, so a worker handles one request at a time and parallelism comes from the
				// number of workers.
				while (m_queue.Count > 0)
				{
					lock (m_queue) {
						element = null;
						// Count is checked again under the lock because Enq or another worker may
						// have changed the queue since the outer check.
						if (m_queue.Count > 0) {
							element = m_queue.Dequeue();
						}
						if (element == null) break;
					}

					requestTimeOut	= false;
					requestTime 	= DateTime.Now;

					// WWW 생성
					WWW www = GenerateWWW(element, apiPostHeader);
					// www.isDone가 true일 때까지(request 결과를 받을 때까지) 반복
					while (!www.isDone)
					{
						TimeSpan diffTime = (DateTime.Now - requestTime);
						// A timeout of zero or less disables timing, so such a request waits for
						// WWW however long it takes.
						if (element.m_Timeout > 0 && diffTime.TotalSeconds >= element.m_Timeout)
						{
							// With timeout 5 and retry count 2, the request is re-sent at about 5
							// and 10 seconds and reported as TIME_OUT at about 15 seconds, three
							// attempts in all.
							if (element.m_RetryCount > 0)
							{
								// 타임아웃 발생시 RetryCount에 지정된 만큼 재시도
								www.Dispose();
								element.m_RetryCount--;
								requestTime = DateTime.Now;
								
								// Rebuilding regenerates the nonce, timestamp and HMAC for the new
								// attempt.
								www = GenerateWWW(element, apiPostHeader);
								
							}
							else {
								Debug.Log("CALDERAClient::MGAThread ("+element.m_RetryCount+") timeout : "+_apiURL+element.m_Controller+element.m_URIParams);
								requestTimeOut = true;
								break; // request time out 발생.
							}
						}
						// 다음 프레임에 다시 확인한다.
						yield return null;
					}
					
					// Callbacks run inside this coroutine before the element is reset and pooled,
					// so they must not keep using the element afterwards.
					if (element.m_Callback != null)
					{
						if (requestTimeOut)
						{
							element.m_Callback(RESULT.TIME_OUT, "request time out : "+ _apiURL+element.m_Controller+element.m_URIParams);
						}
						else if (string.IsNullOrEmpty(www.error))
						{
							element.m_Callback(RESULT.SUCCESS, www.text);
							
							// 게임의 요구로 성공적으로 완료시 두번각 실행한다면 Callbackj 1에서 MGAS통신이 먼저 일어나도록 Callback2를 만들었다.
							if (element.m_Callback2 != null) {
								// The second callback runs only on success and always after the
								// first; on failure or timeout only the first is called.
								element.m_Callback2(RESULT.SUCCESS, www.text);
							}
							
						} else {
							string responseHeader = string.Empty;
							// Response headers are flattened into " ( key , value )" pairs for the
							// error log.
							var list = www.responseHeaders.Keys.GetEnumerator();
							while (list.MoveNext()) {
								responseHeader += " ( "+list.Current+" , "+ www.responseHeaders[list.Current]+" )";
							}
							Debug.Log("CALDERAClient::CALDERAThread error : "+www.url+" response header : "+responseHeader+" error : "+ www.error);
							element.m_Callback(RESULT.GENERAL_FAIL, www.error);
						}
					} else {
						if (requestTimeOut) {
							Debug.Log ("CALDERAClient::CALDERAThread callback is null with time out : "+_apiURL+element.m_Controller+element.m_URIParams);
						} else {
							if (string.IsNullOrEmpty(www.text)) {
								Debug.Log ("CALDERAClient::CALDERAThread callback is null with error : "+_apiURL+element.m_Controller+element.m_URIParams+" "+ www.error);
							} else {
								Debug.Log ("CALDERAClient::CALDERAThread callback is null with success : "+_apiURL+element.m_Controller+element.m_URIParams+" "+www.text);
							}
						}
					}
					
					// The WWW is disposed and the element returned on every path, including
					// timeout, so its pool slot can be reused.
					www.Dispose();
					CALDERAElement.Return(element);
					element = null;

					if (requestTimeOut) {
						Debug.Log ("requestTimeOut");
					}
				} //while (m_queue.Count > 0)

				// Yields once after draining so an idle worker checks the queue again next frame.
				yield return null;
			}

			yield return null;
		} //while(m_threadRun)

		Debug.Log ("CALDERAThread() Finished : " + threadOrder);
	}


	/// <summary>
	/// CALDERA CS API 요청 큐에 enqueue 하는 함수
	/// </summary>
	/// <param name="element">CALDERAClient.CALDERAElement를 상속한 객체</param>
	public void Enq(CALDERAElement element) {
		// When the queue does not exist the element is neither queued nor returned to the pool.
		if (m_queue != null) {
			lock (m_queue) {
				m_queue.Enqueue(element);
			}
		}
	}

	/// <summary>
	/// CALDERA CS API 요청 큐 초기화(내용 제거)
	/// </summary>
	public void ClearQueue() {
		// Dequeued elements are discarded rather than returned to the pool; the queue must already
		// exist.
		while (m_queue.Count > 0)
		{
			m_queue.Dequeue();
		}
	}

	#region CALDERAElement 

	/// <summary>
	/// CALDERAClient의 API 요청 큐에 enqueue 할 CALDERAClient.CALDERAElement 클래스
	/// </summary>
	public class CALDERAElement {
		/// <summary>
		/// 서버 api 모듈명
		/// </summary>
		public string 				m_Controller;
		/// <summary>
		/// Accumulated "/value" segments from AddURiParam, appended directly after the controller.
		/// </summary>
		public string 				m_URIParams;
		public CALDERACallback			m_Callback;
		public CALDERACallback			m_Callback2;
		/// <summary>
		/// Extra attempts allowed after timeouts; the worker counts it down.
		/// </summary>
		public int					m_RetryCount;
		/// <summary>
		/// Per-attempt timeout in whole seconds; zero or less means no timeout.
		/// </summary>
		public int					m_Timeout;
		/// <summary>
		/// When true, a POST is sent without the nonce, timestamp and hmac headers.
		/// </summary>
		public bool					m_SkipHMACAuth;
		private JSONNode			m_BodyParams; // 입력해서 POST
		
		/// <summary>
		/// LoadingIndicatorInfo 참조
		/// </summary>
		public LoadingIndicatorInfo	liInfo; 

		/// <summary>
		/// Pool and counters are static, shared by all clients and reset together by Clear.
		/// </summary>
		private static Queue<CALDERAElement>	_pool;				// object pool
		private static int					_created;			// 누적 생성
		private static int					_max;				// 생성 최대 허용량

		/// <summary>
		/// bodyParams 참조
		/// </summary>
		public JSONNode bodyParams { get { return m_BodyParams; } }

		public CALDERAElement() {
		}
		
		/// <summary>
		/// CALDERAClient의 API 요청 큐에 enqueue 할 CALDERAClient.CALDERAElement 객체 생성, pooling
		/// </summary>
		/// <returns></returns>
		public static CALDERAElement Create() {
			// The pool is created lazily, including again after Clear.
			if (_pool == null) {
				_pool = new Queue<CALDERAElement>();
				_max = 50;
			}
			
			CALDERAElement aElement = null;
			
			if (_pool.Count == 0) {
				// With 50 elements created and none returned, the next Create logs an error and
				// returns null, so callers must check for null before chaining setters.
				if (_created < _max) {
					aElement = new CALDERAElement();			
					_created++;
				} else {
					Debug.LogError("CALDERAElement pool is full ...");
					return null;
				}
			} else {
				aElement = _pool.Dequeue();
			}
			
			return aElement;
		}

		/// <summary>
		/// CALDERAClient의 API 요청 큐(CALDERAClient.m_queue)에서 Dequeue 한 CALDERAClient.CALDERAElement 객체를 pool에 채움
		/// </summary>
		/// <param name="aElement">CALDERAClient.CALDERAElement 객체</param>
		public static void Return(CALDERAElement aElement) {
			// Every field is reset through the chained setters so a reused element carries nothing
			// from its last request; SetCallback(null) clears both callback slots here.
			aElement.SetController(null)
					.ResetURiParam()
					.ResetSkipHMACAuth()
					.SetCallback(null)
					.SetRetryCount(0)
					.SetTimeout(0)
					.ResetBodyParam()
					.ResetLoadingIndicatorInfo();
			
			// After Clear the pool no longer exists, so the element is simply dropped.
			if (_pool == null) return;
			_pool.Enqueue(aElement);
		}

		/// <summary>
		/// CALDERAClient.CALDERAElement pool 제거
		/// </summary>
		public static void Clear() {
			if (_pool == null) {
				_created = 0;
				return;
			}

			while (_pool.Count > 0) {
				_pool.Dequeue();
			}

			_pool.Clear();
			_pool = null;

			_created = 0;
		}
		
		/// <summary>
		/// API 모듈(컨트롤러) 설정
		/// </summary>
		/// <param name="aController">컨트롤러명</param>
		public CALDERAElement SetController(string aController) {
			m_Controller = aController;
			return this;
		}

		/// <summary>
		/// HMAC 값 제외설정
		/// </summary>
		public CALDERAElement SkipHMACAuth() {
			m_SkipHMACAuth = true;
			return this;
		}
		/// <summary>
		/// HMAC 값 제외설정 초기화
		/// </summary>
		private CALDERAElement ResetSkipHMACAuth() {
			m_SkipHMACAuth = false;
			return this;
		}

		/// <summary>
		/// API 모듈(컨트롤러) 뒤에 URL paramerter 설정
		/// </summary>
		/// <param name="aURiParam"></param>
		public CALDERAElement AddURiParam(object aURiParam) {
			// m_URIParams starts null and string concatenation treats null as empty, so
			// AddURiParam(5).AddURiParam("a") gives "/5/a".
			m_URIParams = m_URIParams + "/" + aURiParam.ToString();
			return this;
		}
		/// <summary>
		/// API 모듈(컨트롤러) 뒤에 URL paramerter 설정 초기화
		/// </summary>
		private CALDERAElement ResetURiParam() {
			m_URIParams = null;
			return this;
		}

		/// <summary>
		/// API HTTP POST Body에 parameter 입력
		/// </summary>
		/// <param name="aKey">key</param>
		/// <param name="aValue">value</param>
		public CALDERAElement AddBodyParam(string aKey, object aValue) {
			if (m_BodyParams == null) {
				// The first call creates the JSON object, which also marks the request as a POST.
				var jsonObj = new JSONClass();
				m_BodyParams = jsonObj;
			}

			// Values are stored as their ToString text, so numbers reach the server as JSON
			// strings; a repeated key overwrites the earlier value.
			m_BodyParams[aKey] = aValue.ToString();
			return this;
		}
		/// <summary>
		/// API HTTP POST Body에 parameter 입력 초기화
		/// </summary>
		private CALDERAElement ResetBodyParam() {
			m_BodyParams = null;
			return this;
		}

		/// <summary>
		/// API HTTP POST 결과 callback 함수 설정
		/// </summary>
		/// <param name="aCallback">CALDERAClient.CALDERACallback delegate</param>
		public CALDERAElement SetCallback(CALDERACallback aCallback) {
			// The first non-null callback fills m_Callback, the second fills m_Callback2, and any
			// later ones are ignored.
			if (m_Callback == null) {
				m_Callback = aCallback;
			} else if (m_Callback2 == null) {
				m_Callback2 = aCallback;
			}

			// Passing null clears both slots, which Return relies on to reset a pooled element.
			if (aCallback == null && m_Callback != null) {
				m_Callback = m_Callback2 = null;
			}

			return this;
		}
		
		/// <summary>
		/// API HTTP POST 불통시 재시도 회수 설정
		/// </summary>
		/// <param name="aRetryCount">재시도 회수</param>
		public CALDERAElement SetRetryCount(int aRetryCount) {
			m_RetryCount = aRetryCount;
			return this;
		}

		/// <summary>
		/// API HTTP POST Timeout 회수 설정
		/// </summary>
		/// <param name="aTimeout">Timeout 회수 (초단위)</param>
		public CALDERAElement SetTimeout(int aTimeout) {
			m_Timeout = aTimeout;
			return this;
		}

		/// <summary>
		/// API HTTP POST 중 Indicator 실행 설정
		/// </summary>
		/// <param name="aTransform">Indicator 참조할 Transform</param>
		/// <param name="aIsTk2d">Transform이 2d 객체인가? (true: 2d, false: 3d)3</param>
		/// <param name="aPos">Indicator 생성 좌표</param>
		public CALDERAElement SetLoadingIndicator(Transform aTransform, bool aIsTk2d, Vector3 aPos) {
			liInfo = new LoadingIndicatorInfo(aTransform, aIsTk2d, aPos);
			return this;
		}
		/// <summary>
		/// API HTTP POST 중 Indicator 실행 설정 초기화
		/// </summary>
		private CALDERAElement ResetLoadingIndicatorInfo() {
			liInfo = null;
			return this;
		}

		/// <summary>
		/// SetLoadingIndicator() 로 설정된 Indicator 값 정보가 기록되는 class
		/// </summary>
		public class LoadingIndicatorInfo {
			public Transform trs;
			public bool		 isTk2d;
			public Vector3	 pos;

			/// <summary>
			/// LoadingIndicatorInfo 생성자
			/// </summary>
			/// <param name="trs">Indicator 참조할 Transform</param>
			/// <param name="isTk2d">Transform이 2d 객체인가? (true: 2d, false: 3d)3</param>
			/// <param name="pos">Indicator 생성 좌표</param>
			public LoadingIndicatorInfo(Transform trs, bool isTk2d, Vector3 pos) {
				this.trs 	= trs;
				this.isTk2d	= isTk2d;
				this.pos 	= pos;
			}
		}
	}	//public class CALDERAElement
	#endregion //CALDERAElement

} //CALDERAClient
