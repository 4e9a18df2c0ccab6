/*
 * Static helpers for a Unity app that convert JSON nodes and arrays, log stack frames, build file
 * paths under the persistent-data and streaming-assets folders, hash and encode strings, and
 * format colours, byte buffers and times. The Android flash-light helpers share one cached Camera,
 * its Parameters object and two Java mode strings: initFlashLight opens and caches them,
 * isFlashLightOn, startFlash and stopFlash read and change the cached parameters, and
 * releaseAndroidCamera frees the camera and clears the cache. Download paths are built by feeding
 * a URL's last segment from getLastPath into lessonPath or demosPath. localVersion prefers the
 * first line of a flag file under AssetBundleLocalExtractPath over the installed app version.
 */
using System ;
using System.Collections.Generic ;
using System.IO ;
using UnityEngine ;
using CSimpleJSON ;
using System.Text.RegularExpressions ;
using System.Globalization ;
using System.Diagnostics ;
using UnityEngine.UI;
using System.Text ;
using CSJsonTools ;
using Debug = UnityEngine.Debug ;


public class CSUtilTools {	
	
	public static int width;
	public static int height;

	public const string AssetDir = "AssetBundles";

	/// <summary>
	/// Java String objects for the two flash modes, created on first use by startFlash and
	/// stopFlash and kept after the camera is released.
	/// </summary>
	private static AndroidJavaObject torchJavaStringObj = null;
	private static AndroidJavaObject offJavaStringObj = null;
	/// <summary>
	/// Read only by AssetBundleLocalExtractPath, whose branches all return the same path.
	/// </summary>
	private static bool DebugMode = false;
	private static string game = "AIMusic";
	///////////////////////////////////////////////////////////////////////
	#region 和json相关的函数
	public static Dictionary<string,string> jsonObjectToDict(JSONObject jsonObject ) {
		Dictionary<string,string> dateDict = new Dictionary<string, string>() ;
		if ((!jsonObject.IsNull) && jsonObject.IsObject) {
			string[] keysStr = jsonObject.AllKeys() ;
			foreach(string key in keysStr) {				
				dateDict[key] = jsonObject[key] ;
			}
		}
		return dateDict ;
	}
	/// <summary>
	/// Returns null, not an empty array, when the node is not an array, so callers must check for
	/// null.
	/// </summary>
	public static string[] jsonArrToStringArr(JSONArray jsonArray) {
		string[] result = null ;
		if (jsonArray.IsArray) {
			int length = jsonArray.Count ;
			result = new string[length] ;
			for(int i = 0 ; i < length ; i++) {
				result[i] = jsonArray[i] ;
			}
		}
		return result ;
	}

	/// <summary>
	/// Same contract as jsonArrToStringArr: null for a non-array node, otherwise each element read
	/// through AsInt.
	/// </summary>
	public static int[] jsonArrToIntArr(JSONArray jsonArray) {
		int[] result = null ;
		if (jsonArray.IsArray) {
			int length = jsonArray.Count ;
			result = new int[length] ;
			for(int i = 0 ; i < length ; i++) {
				result[i] = jsonArray[i].AsInt ;
			}
		}
		return result ;
	}


	#endregion //和json相关的函数

	///////////////////////////////////////////////////////////////////////
	#region 和堆栈相关的函数

	/*
	調試中出現異常時，可以調用該方法用於打印堆栈的反應狀態
	已經有了Visual Studio c#的消息彈出機制，所以不建議使用該方式來打印所有的報錯信息
	遇到問題再調試是比較可取的方案。。。
	*/
	public static void PrintStack(int deep = 3) {
		StackFrame sf = null ;
		StackTrace st = null ;
		// Passing true captures file names and line numbers, which appear only when debug symbols
		// are present.
		st = new StackTrace(true);
		int frameLength = st.FrameCount ;
		if (deep < 0) {
			deep = 64 ;
		} else if (deep == 0) {
			deep = 1 ;
		}
		if (deep > frameLength) {
			deep = frameLength ;
		}

		for(int i = 0 ; i< deep ; i ++) {
			sf = st.GetFrame(i) ;		
			if (sf != null ) {
				Debug.LogError( sf.GetFileName() + "Method:"+sf.GetMethod().Name + "(" + sf.GetFileLineNumber() +")" ) ;
			}
		}
	}
	/*
	為了方便程序調試結果的查閱，將所有的聲音相關的log輸出函數指定為Debug.LogError()
	*/
	private void DebugLogErr(string str ,bool needTimestamp = false) {
		bool isSoundDebug = true ;
			if (needTimestamp) {	
				string ts = DateTime.Now.ToLongTimeString() ;
				Debug.LogError(ts + ": " + str) ;	
			} else {
				Debug.LogError(str) ;
			}
	}
	#endregion //和堆栈相关的函数
	#region 调试Contrainer时候产生的


	/// <summary>
	/// Sums each character's horizontal advance at the Text's font size to measure the string in
	/// pixels. Null or empty input returns 0.
	/// </summary>
	public static float GetTextLength(string str,Text _text)
	{
		if(string.IsNullOrEmpty(str)) return 0;
		
		float length = 0;
		// Glyphs must be requested into the font texture first, or GetCharacterInfo may find no
		// data for them; FontStyle.Normal is always used, whatever the Text's own style is.
		_text.font.RequestCharactersInTexture(str,_text.fontSize,FontStyle.Normal);
		CharacterInfo tempCharaterInfo;
		for(int i=0; i<str.Length; i++)
		{
			_text.font.GetCharacterInfo(str[i], out tempCharaterInfo, _text.fontSize);
			length += tempCharaterInfo.advance;
		}
		
		return length; 
	}

	#endregion
	#region 基本類型轉換
	/// <summary>
	/// Resources.Load returns null for a missing path, so ta.text then throws a
	/// NullReferenceException.
	/// </summary>
	public static string GetTextFromResources (string path)
	{
		TextAsset ta = Resources.Load<TextAsset>(path) ;
		return ta.text ;
    }
	///////////////////////////////////////////////////////////////////////
	public static string listToString<T>(List<T> list) {
		string str = "[" ;
		foreach(T obj in list) {
			str += (obj.ToString()) + "," ;
		}
		str += "]" ;
		return str ;
	}

    /// <summary>
    /// Same format as listToString, trailing comma included.
    /// </summary>
    public static string arrToString<T>(T [] arr) {
		string str = "[" ;
		foreach(T obj in arr) {
			str += (obj.ToString()) + "," ;
		}
		str += "]" ;
		return str ;
    }

	///////////////////////////////////////////////////////////////////////
	#endregion
	#region 屏幕坐标转换


	public static Vector2 convertAbsPos(Vector2 pos) {
		Vector2 destPos = new Vector2(0.0f,0.0f) ;
		float srcW = Screen.width ;
		float srcH = Screen.height ;
		float posX = pos.x * srcW ;
		float posY = pos.y * srcH ;
		float offsetW = -posX ;
		float offsetH = -posY ;

		destPos = new Vector2(offsetW , offsetH) ;

		return destPos ;
	}

	#endregion
	#region 各种算法
	// md5 hash value 转二进制转字符串
	public static string md5String(string str) {
		try{
			string strInputString  = str ;
			System.Security.Cryptography.MD5 objMD5CryptoService = System.Security.Cryptography.MD5.Create();
			byte[] hash = objMD5CryptoService.ComputeHash(System.Text.Encoding.UTF8.GetBytes(strInputString)) ;
			System.Text.StringBuilder sb = new System.Text.StringBuilder();;
			for(int i = 0; i < hash.Length; i++){
				sb.Append(hash[i].ToString("x2"));
			}
			return sb.ToString() ;
		}catch(Exception ex){
			// The rethrown plain Exception keeps only the inner message, not the original
			// exception or its type.
			throw new Exception("md5file() fail, error:" + ex.Message);
		}
	}
	#endregion
	////////////////////////////////////////////////////////////////////
	#region 其它函數

	public static string GetJsonFromLocal(string path)
	{			
		// The "as" cast yields null for a missing or non-text asset, and reading .text then
		// throws.
		return (Resources.Load (path) as TextAsset).text;
	}	

	/// <summary>
	/// Divides by the screen size and negates, the reverse scaling of convertAbsPos. On a
	/// 1920-pixel-wide screen, x = 960 becomes -0.5.
	/// </summary>
	public static Vector2 convertRelPos(Vector2 pos) {
		Vector2 destPos = new Vector2(0.0f,0.0f) ;
		float srcW = Screen.width ;
		float srcH = Screen.height ;
		float posX = pos.x / srcW ;
		float posY = pos.y / srcH ;
		float offsetW = -posX ;
		float offsetH = -posY ;
		
		destPos = new Vector2(offsetW , offsetH) ;
		
		return destPos ;
	}
  
  	/// <summary>
  	/// Compared with Camera.Parameters.getFlashMode to decide whether the torch is on.
  	/// </summary>
  	const string torchModeStr = "torch";
	const string offModeStr = "off";
	 
  	/// <summary>
  	/// Cached Java camera objects shared by every flash method; initFlashLight fills them and
  	/// releaseAndroidCamera clears them.
  	/// </summary>
  	private static AndroidJavaClass androidCameraClz;
	 private static AndroidJavaObject androidCamera;
	 private static AndroidJavaObject cameraParameter;	

	/// <summary>
	/// Returns false off Android or before initFlashLight has cached all three objects. It reads
	/// the mode from the cached Parameters that startFlash and stopFlash edit, not from a fresh
	/// getParameters call.
	/// </summary>
	public static bool isFlashLightOn()
	{
		bool ret = false;
		
		if(PlatformUtil.isAndroid())
		{
			if(androidCameraClz == null ) 
				return false;
			if(androidCamera == null )
				return false ;
				
			if(cameraParameter == null)
				return false;	
			
			string mode = cameraParameter.Call<string>("getFlashMode");				
			ret = torchModeStr.Equals( mode );    			
		}
		return ret; 
	}
	
	
	/// <summary>
	/// Opens the camera and starts its preview only when no camera is cached, so repeated calls
	/// reuse the same camera. It returns whether the cached parameters already report torch mode.
	/// </summary>
	public static bool initFlashLight()
	{
		bool ret = false;
		
		if(PlatformUtil.isAndroid())
		{
			
			if(androidCameraClz == null ) 
				androidCameraClz = new AndroidJavaClass("android.hardware.Camera");
			
			
			
			if(androidCamera == null )
			{	
				androidCamera = androidCameraClz.CallStatic<AndroidJavaObject>("open");		
				androidCamera.Call("startPreview");
			}
			
			if(cameraParameter == null)
				cameraParameter = androidCamera.Call<AndroidJavaObject>("getParameters");	
			
			string mode = cameraParameter.Call<string>("getFlashMode");				
			ret = torchModeStr.Equals( mode );			
		}
		return ret; 
	}
	
	
	/// <summary>
	/// Relies on initFlashLight having run: if the objects are not cached, isFlashLightOn returns
	/// false and the next call on cameraParameter fails with a null reference, which the
	/// AndroidJavaException handler does not catch.
	/// </summary>
	public static void startFlash()
    {
		if(PlatformUtil.isAndroid())
		{
			try
			{
				if( isFlashLightOn())
				{
					Debug.Log("startFlash_______________________________AllReadyOn");
					return ;
				}
				if(torchJavaStringObj == null)
					torchJavaStringObj = new AndroidJavaObject("java.lang.String",torchModeStr);
				
				// setFlashMode only changes the local Parameters copy; setParameters then applies
				// it to the camera, so the two calls must stay in this order.
				cameraParameter.Call("setFlashMode", torchJavaStringObj);
            androidCamera.Call("setParameters", cameraParameter);				
			}
			catch(AndroidJavaException ex)
			{
				Debug.LogError(ex.StackTrace);		
			}
		}
		else 
		{
			Debug.Log("startFlash_______________________________");
		}
    }
      
	/// <summary>
	/// Mirror of startFlash: returns early if the torch is already off and has the same need for
	/// initFlashLight to have run first.
	/// </summary>
	public static void stopFlash()
	{				
		if(PlatformUtil.isAndroid())
		{
			try
			{
				if( !isFlashLightOn())
				{
					Debug.Log("stopFlash_______________________________AllReadyOFF");
					return ;
				}
				
				if(offJavaStringObj == null)
					offJavaStringObj = new AndroidJavaObject("java.lang.String",offModeStr);
				
				cameraParameter.Call("setFlashMode", offJavaStringObj);  
				androidCamera.Call("setParameters", cameraParameter);  		
			}
			catch(AndroidJavaException ex)
			{
				Debug.LogError(ex.StackTrace);       		
			}	
		}
		else
		{
			 Debug.Log("stopFlash_______________________________");
		}
	}	


	/// <summary>
	/// Only cleared by releaseAndroidCamera; the flash state queries read the camera parameters
	/// instead.
	/// </summary>
	private static bool bIsFlashLightOn = false ;
	/// <summary>
	/// Releases the Java camera and clears all three cached references, so the next initFlashLight
	/// opens the camera again. The cached Java mode strings are kept.
	/// </summary>
	public static void releaseAndroidCamera()
	{
		if(PlatformUtil.isAndroid())
		{
			if(androidCamera != null)
				androidCamera.Call("release");
		
			androidCameraClz = null;
			androidCamera = null;
			cameraParameter = null ;
		}
		
		bIsFlashLightOn = false;
	}

	#endregion //其它函數
	#region BBase64编码
	/// <summary>
	/// Encodes the UTF-8 bytes of the string, so "A" gives "QQ==".
	/// </summary>
	public static string base64String(string str) {
		return Convert.ToBase64String(Encoding.UTF8.GetBytes(str)) ;
	}
	#endregion //BBase64编码


	/// <summary>
	/// Null or empty input gives transparent white. Otherwise "0x" and "#" are removed anywhere in
	/// the string, the first six characters are read as RGB, and alpha is read only when exactly
	/// eight characters remain, so "#FF8000" gives (255,128,0,255).
	/// </summary>
	public static Color hexToColor(string hex)
	{
		if (string.IsNullOrEmpty(hex))
		{
			return new Color(1f, 1f, 1f, 0f);
		}

		try
		{
			hex = hex.Replace("0x", "");
			hex = hex.Replace("#", "");
			byte a = byte.MaxValue;
			byte r = byte.Parse(hex.Substring(0, 2), NumberStyles.HexNumber);
			byte g = byte.Parse(hex.Substring(2, 2), NumberStyles.HexNumber);
			byte b = byte.Parse(hex.Substring(4, 2), NumberStyles.HexNumber);
			if (hex.Length == 8)
			{
				a = byte.Parse(hex.Substring(6, 2), NumberStyles.HexNumber);
			}
			return new Color32(r, g, b, a);
		}
		catch (Exception)
		{
			// A string shorter than six characters or with non-hex digits ends up here as opaque
			// red.
			return new Color(1f, 0f, 0f, 1f);
		}
	}

	/// <summary>
	/// Unity writes RRGGBBAA without a leading '#', and that eight-character form reads back
	/// through hexToColor with its alpha.
	/// </summary>
	public static string ColorToHex(Color c)  
	{  
		return ColorUtility.ToHtmlStringRGBA(c);  
	}  

	/// <summary>
	/// 圖片坐標系統統一，仍然是在以右上角為原點的坐標系統中
	/// </summary>
	/// <returns>The to abs draw position.</returns>
	/// <param name="pos">Position.</param>
	public static Vector2 convertToAbsDrawPos(Vector2 pos)
	{
		Vector2 destPos = new Vector2(0.0f,0.0f) ;
		float srcW = Screen.width ;
		float srcH = Screen.height ;
		float posX = pos.x * srcW ;
		float posY = pos.y * srcH ;
		float offsetW = posX / 1000 ;
		float offsetH = posY / 1000 ;
		
		destPos = new Vector2(offsetW , offsetH) ;
		
		return destPos ;
	}

	/// <summary>
	/// 圖片坐標系統統一，仍然是在以右上角為原點的坐標系統中
	/// </summary>
	/// <returns>The to rel draw position.</returns>
	/// <param name="pos">Position.</param>
	public static Vector2 convertToRelDrawPos(Vector2 pos)
	{
		Vector2 destPos = new Vector2(0.0f,0.0f) ;
		float srcW = Screen.width ;
		float srcH = Screen.height ;
		float posX = pos.x / srcW ;
		float posY = pos.y / srcH ;
		float offsetW = Mathf.Floor(1000 * posX) ;
		float offsetH = Mathf.Floor(1000 * posY) ;
		
		destPos = new Vector2(offsetW , offsetH) ;
		
		return destPos ;
	}

	/// <summary>
	/// Takes the first byte from BitConverter, which is the low byte on little-endian platforms, so
	/// 300 becomes 44 and -1 becomes 255.
	/// </summary>
	public static Color getColor(int r,int g,int b,int a) {
		byte[] rs = System.BitConverter.GetBytes(r) ;
		byte[] gs = System.BitConverter.GetBytes(g) ;
		byte[] bs = System.BitConverter.GetBytes(b) ;
		byte[] alphas = System.BitConverter.GetBytes(a) ;
		return new Color32(rs[0] ,gs[0],bs[0],alphas[0]);
	}

	/// <summary>
	/// Widens each byte to 0..255. A null input gives null.
	/// </summary>
	public static int[] byteArrToIntArr(byte[] bArr) {
		int length = 0 ;
		int[] result = null ;
		if (bArr != null) {
			length = bArr.Length ;	
			result = new int[length] ;
			for(int i = 0 ; i < length ; i ++) {
				result[i] = bArr[i];
			}
		}		
		return result ;
	}
	/// <summary>
	/// The cast keeps the low 8 bits in the default unchecked context, so 300 becomes 44 and -1
	/// becomes 255. A null input gives null.
	/// </summary>
	public static byte[] intArrToByteArr(int[] intArr) {
		int length = 0 ;
		byte[] result = null ;
		if (intArr != null) {
			length = intArr.Length ;
			result = new byte[length];
			for(int i = 0 ; i < length ; i ++) {
				result[i] = (byte)intArr[i];
			}	
		}
		return result ;
	}

	/// <summary>
	/// Sign is preserved, so each value is in -128..127.
	/// </summary>
	public static int[] sbyteArrToIntArr(sbyte[] bArr) {
		int length = 0 ;
		int[] result = null ;
		if (bArr != null) {
			length = bArr.Length ;	
			result = new int[length] ;
			for(int i = 0 ; i < length ; i ++) {
				result[i] = bArr[i];
			}
		}		
		return result ;
	}
	/// <summary>
	/// The low 8 bits are read as signed, so 200 becomes -56.
	/// </summary>
	public static sbyte[] intArrToSByteArr(int[] intArr) {
		int length = 0 ;
		sbyte[] result = null ;
		if (intArr != null) {
			length = intArr.Length ;
			result = new sbyte[length];
			for(int i = 0 ; i < length ; i ++) {
				result[i] = (sbyte)intArr[i];
			}	
		}
		return result ;
	}


	/// 判断是否为2的指数
	public static bool checkDen(int den)
	{
		bool b = false;
		if (den > 0)
		{
			b = ((den & (den - 1)) == 0);
		}
		return b;
	}

	/// <summary>
	/// 根據下載的url獲取本地的mp3的路徑
	/// </summary>
	/// <param name="url">URL.</param>
	public static string getMp3Path(string url){
		// Only builds the path; the mp3 folder is not created here.
		string mp3Path = Application.persistentDataPath + "/mp3/" + getLastPath (url) ;
		return mp3Path ;
	}
	
	/// <summary>
	/// 返回URL中的最后一部分
	/// </summary>
	/// <returns>The last path.</returns>
	/// <param name="url">URL.</param>
	public static string getLastPath(string url){
		if (string.IsNullOrEmpty (url)) {
			return "" ;
		} else {
			string[] strArr = url.Split (new char[]{ '/' });		
			return strArr [strArr.Length - 1].Split(new char[]{'?'})[0] ;
		}
	}
	
	/// <summary>
	/// 创建文件夹如果不存在
	/// </summary>
	/// <param name="dirFullPath">Dir full path.</param>
	public static void CreateDirIfNotExists(string dirFullPath) {
		// CreateDirectory also creates any missing parent folders.
		if (!Directory.Exists (dirFullPath)) {
			Directory.CreateDirectory (dirFullPath);
		}
	}
	
	/* 模拟录屏截屏 */
	public static Texture2D CaptureCamera(Camera camera, Rect rect)
	{
		// 创建一个RenderTexture对象
		RenderTexture rt = new RenderTexture((int)rect.width, (int)rect.height, 0);
		// 临时设置相关相机的targetTexture为rt, 并手动渲染相关相机
		camera.targetTexture = rt;
		// Renders into rt at once, outside the normal frame loop.
		camera.Render();
		
		// 激活这个rt, 并从中中读取像素。
		RenderTexture.active = rt;
		// RGB24 drops alpha, and false disables mipmaps.
		Texture2D screenShot = new Texture2D((int)rect.width, (int)rect.height, TextureFormat.RGB24, false);
		screenShot.ReadPixels(rect, 0, 0);// 注：这个时候，它是从RenderTexture.active中读取像素
		screenShot.Apply();
		
		// 重置相关参数，以使用camera继续在屏幕上显示
		camera.targetTexture = null;
		RenderTexture.active = null;
		// Destroy takes effect at the end of the frame; rt is not used after this.
		GameObject.Destroy(rt);
		
		return screenShot;
	}

	/// <summary>
	/// 保存为png格式
	/// </summary>
	/// <param name="screenShot">Screen shot.</param>
	/// <param name="savePath">Save path.</param>
	public static void SavePNG(Texture2D screenShot,string savePath) {

		// 输出文件
		byte[]bytes = screenShot.EncodeToPNG(); 
		// Overwrites any existing file; the target folder must already exist.
		File.WriteAllBytes(savePath, bytes); 
	}

	/// <summary>
	/// Saves the string file.
	/// </summary>
	/// <param name="strContent">Source string.</param>
	/// <param name="fileName">File name.</param>
    public static void saveStringFile(string strContent,string fileName) {
		string persistentDataPath = Application.persistentDataPath ; 
		string filePath = persistentDataPath + "/" + fileName ;
		File.WriteAllText (filePath, strContent); 
	}
	/// <summary>
	/// Gets the saved string.
	/// </summary>
	/// <returns>The saved string.</returns>
	/// <param name="fileName">File name.</param>
	public static string getSavedString(string fileName) {
		string persistentDataPath = Application.persistentDataPath ; 
		string filePath = persistentDataPath + "/" + fileName ; 
		string content = "" ;  
		if (File.Exists (filePath)) {
			content = File.ReadAllText (filePath);
		}
		return content ;

	}
	/// <summary>
	/// Compares the version.
	/// </summary>
	/// <returns>The version.</returns>
	/// <param name="ver1">Ver1.</param>
	/// <param name="ver2">Ver2.</param>
	public static int compareVersion(string ver1,string ver2){
		int result = -1;
		System.Version v1 = new System.Version (ver1);
		System.Version v2 = new System.Version (ver2);
		if (v1 > v2) {
			result = 1;
		} else if (v2 == v1) {
			result = 0;
		}
		return result;
	}
		//获取本地的版本号
		public static string localVersion()
		{
				// The installed version is the fallback when no extracted bundle flag file exists
				// or it is empty.
				string curVersion = Application.version; //安装包中的versionCode

	        string marked_path = AssetBundleLocalExtractPath+"/done.flg";
	        if (File.Exists(marked_path))
	        {
	            string[] lines = File.ReadAllLines(marked_path);
	            if (lines != null && lines.Length > 0)
	            {
	                curVersion = lines[0] ; //AssetBundles文件夹的versionCode	            
	            }  
	        }  


	        return curVersion;  
		}

		/// <summary>
		/// The same flag file that localVersion reads its version from.
		/// </summary>
		public static string assetBundleFlagFilePath { get { return AssetBundleLocalExtractPath+"/done.flg"; } }
		public static string assetBundleInfoFilePath { get { return AssetBundleLocalExtractPath+"/info.txt"; } }


	/// <summary>
	/// 	Unicode2s the string.
	/// </summary>
	/// <returns>The string.</returns>
	/// <param name="source">Source.</param>
	public static string Unicode2String(string source)

	{

	return Regex.Unescape(source);

	}


		/// <summary>
		/// Gets the asset bundle local extract path.
		/// </summary>
		/// <value>The asset bundle local extract path.</value>
		public static string AssetBundleLocalExtractPath 
		{
			get {
				// Every branch returns the same folder, with a trailing slash.
				if(Application.isMobilePlatform)
				{
					return Application.persistentDataPath +"/AssetBundles/" ;
				}else if (Application.platform == RuntimePlatform.OSXEditor) 
				{
					return Application.persistentDataPath +"/AssetBundles/" ;
				}else if(Application.platform == RuntimePlatform.WindowsEditor)
				{
					return Application.persistentDataPath +"/AssetBundles/" ;
				}else if (DebugMode)
				{					
					return Application.persistentDataPath +"/AssetBundles/" ;
				}
				else
				{
					return Application.persistentDataPath +"/AssetBundles/" ;
				}			   
			}
		}

		/// <summary>
		/// Gets the asset bundle package path.
		/// </summary>
		/// <value>The asset bundle package path.</value>
		public static string AssetBundlePackagePath 
		{
			get {
				// On Android the streaming-assets path points inside the APK, so System.IO file
				// calls cannot read it there.
				if(Application.isMobilePlatform)
				{		
					return Application.streamingAssetsPath +"/AssetBundles/" ;				    
				}else if(Application.platform == RuntimePlatform.OSXEditor)
				{			
					return Application.streamingAssetsPath +"/AssetBundles/" ;
				}else if(Application.platform == RuntimePlatform.WindowsEditor)
				{	
									
					return Application.streamingAssetsPath +"/AssetBundles/" ;
				}
				else
				{
                     return Application.streamingAssetsPath + "/AssetBundles/";//本地调试仍使用这个路径
				}
			}			   
		}
		


	/// <summary>
	/// Gets the data path.
	/// </summary>
	/// <value>The data path.</value>
	public static string DataPath 
	{
		get {
			// Every branch gives the same folder as AssetBundleLocalExtractPath.
			if(Application.isMobilePlatform)
			{
				return Application.persistentDataPath +"/AssetBundles/" ;
			}
			else if (Application.platform == RuntimePlatform.OSXEditor)
			{
				
				return Application.persistentDataPath +"/AssetBundles/" ;
			}
			else if(Application.platform == RuntimePlatform.WindowsEditor)
			{
				return Application.persistentDataPath +"/AssetBundles/" ;
			
			}
			else
			{
				
									    
				return Application.persistentDataPath + "/AssetBundles/";//本地调试仍使用这个路径
			}
		}			   
	}


	/// <summary>
	/// Gets the size of the directory.
	/// </summary>
	/// <returns>The directory size.</returns>
	/// <param name="path">Path.</param>
    public static long getDirectorySize(string path) {
		long size = 0 ;
		int cnt = 0 ;
		if (!Directory.Exists (path)) {
			return 0 ;
		}
		DirectoryInfo dirInfo = new DirectoryInfo (path) ;
		FileInfo[] files = dirInfo.GetFiles() ;

		if (files == null || files.Length == 0) {
			return 0 ;
		}
		cnt = files.Length ;
		foreach (FileInfo fi in files) {		
			size += fi.Length ;
		}
		return size ;
    }

	/// <summary>
	/// Gets the size of the file.
	/// </summary>
	/// <returns>The file size.</returns>
	/// <param name="filePath">File path.</param>
	public static long getFileSize(string filePath){
		long size = 0 ;		
		if (!File.Exists (filePath)) {
			size = -1 ;
		} else {
			FileInfo fileInfo = new FileInfo(filePath);

			size = fileInfo.Length ;
		}
		return size ;
	}

	/// <summary>
	/// Md5file the specified file.
	/// </summary>
	/// <param name="file">File.</param>
	public static string md5file(string file)
	    {
	        try
	        {
	            FileStream fs = new FileStream(file, FileMode.Open);
	            System.Security.Cryptography.MD5 md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();
	            byte[] hash = md5.ComputeHash(fs);
	            fs.Close();
	            StringBuilder sb = new StringBuilder();
	            for (int i = 0; i < hash.Length; i++)
	            {
	                sb.Append(hash[i].ToString("x2"));
	            }
	            return sb.ToString();
	        }
	        catch (Exception ex)
	        {
	            throw new Exception("md5file() fail, error:" + ex.Message);
	        }
	    }
	    /// <summary>
	    /// 获取当前时间(自1970年1月1日以来的毫秒数)。
	    /// </summary>
	    public static ulong currentMillisecond() {
	        ulong millis = 0;
	        DateTime dt = DateTime.Now;
	        dt = dt.ToUniversalTime() ;
	        millis = (ulong)(dt.Ticks - 621355968000000000L)/ TimeSpan.TicksPerMillisecond;
	        return millis;
		}

	     /// <summary>
	     /// 获取当前UTC时间的Ticks。
	     /// </summary>
	     public static long Ticks()
	    {
	        long millis;
	        DateTime dt = DateTime.Now;
	        dt = dt.ToUniversalTime() ;
	        millis = dt.Ticks ;
	        return millis;
	    }

	    public static string lessonPath(string lessonId) {	
	        // The trailing slash lets lessonFilePath1 append a file name directly.
	        string strPath = string.Format("{0}/lessons/{1}/", Application.persistentDataPath,lessonId);

	        return strPath;
	    }
    
		public static string demosPath(string lessonId) {
	        return string.Format("{0}/demos/{1}/", Application.persistentDataPath,lessonId);
		}

		/// <summary>
		/// A URL ending in ".../clip?sig=1" with demoId "7" and isMp4 true gives
		/// persistentDataPath/demos/7/clip.mp4. A URL already ending in .mp4 would gain a second
		/// extension.
		/// </summary>
		public static string URLtoDemoPath(string url,string demoId,bool isMp4 = false) {
			string demoPath = demosPath(demoId) ;
			string demoFilePath = demoPath + getLastPath (url)+(isMp4 ?".mp4": "");
			return demoFilePath ;
		}

		/// <summary>
		/// Returns a path that starts with '/' but has no persistentDataPath prefix, ready to be
		/// joined to a base folder; an empty url gives "".
		/// </summary>
		public static string lessonLastFilePath(string lessonId,string url,string  extension = "") {
			if (string.IsNullOrEmpty (url)) {
				return "" ;
			}

            string strPath = "/lessons/" + lessonId + "/";
			string strFilePath =  strPath + getLastPath(url)+extension;
			return strFilePath ;
		}

		/// <summary>
		/// Unlike lessonLastFilePath, an empty url is not caught: getLastPath returns "", so the
		/// result is the lesson folder itself plus the extension.
		/// </summary>
		public static string lessonFilePath1(string lessonId,string url,string  extension = "") {
			string strPath = lessonPath (lessonId) ;
			string strFilePath = strPath + getLastPath (url) + extension;
			return strFilePath ;
		}

		/// <summary>
		/// Both times are Unix seconds. An end time of zero or less, or one before the start, is
		/// replaced by the current time. A two-argument call binds here rather than to the overload
		/// with an optional type, since C# prefers the candidate that needs no default argument.
		/// </summary>
		public static string calDiplomaTime(long beginTime,long endTime) {
			
			DateTime dtStart = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
			
			DateTime beginDt = dtStart.AddSeconds (beginTime) ;
			DateTime endDt = dtStart.AddSeconds (endTime) ;
			if (endTime <= 0 || endTime < beginTime) {
                endDt = DateTime.Now ;
            }
            return String.Format("{0:yyyy年MM月dd日} - {1:yyyy年MM月dd日}", beginDt,endDt);  
		}

		public static string getDiplomaNumber(string number,long endTime) {
			DateTime dtStart = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
			DateTime endDt = dtStart.AddSeconds (endTime) ;
            // Gives "10", the end date as yyyyMMdd, then endTime % 601 padded to three digits. For
            // endTime = 1202 the remainder is 0, so the suffix is "000".
            return String.Format("10{0:yyyyMMdd}",endDt) + String.Format ("{0:D3}", endTime % 601 ); 
		}




        
     /// <summary>
     /// Outside Windows a leading '/' is added. The path is then tried as given, under
     /// persistentDataPath, under streamingAssetsPath, and under streamingAssetsPath/bgt. If none
     /// exists, a demo.bgt path is returned without checking that it exists.
     /// </summary>
     public static string findBgtPath(string bgtName) {
        if(!PlatformUtil.isWin())
        {
            if (!bgtName.StartsWith ("/")) {
								bgtName = "/" + bgtName;
							}   
        }       
		if(File.Exists(bgtName))
		{
			return bgtName;
		}else if(File.Exists(Application.persistentDataPath+bgtName))
        {
             return Application.persistentDataPath+bgtName;
        }else if(File.Exists(Application.streamingAssetsPath+bgtName))
        {
            return Application.streamingAssetsPath+bgtName;
        }else if(File.Exists(Application.streamingAssetsPath+"/bgt"+bgtName))
        {            
            return Application.streamingAssetsPath+"/bgt"+bgtName;        
		   }else if(PlatformUtil.isAndroid()){
		        return Application.persistentDataPath+"/bgt/demo.bgt" ;
            }
            else
            {
                return Application.streamingAssetsPath+"/bgt/demo.bgt";
            }       
     }

public static void deleteFile(string filePath)
{
	// File.Delete does not throw for a missing file, so the log line appears either way.
	File.Delete(filePath);
	Debug.Log("deleteFile "+filePath);
}

		public static string calDiplomaTime(long beginTime,long endTime,int type = 0) {

			DateTime dtStart = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));

			DateTime beginDt = dtStart.AddSeconds (beginTime) ;
			DateTime endDt = dtStart.AddSeconds (endTime) ;
			if (endTime <= 0 || endTime < beginTime) {
				endDt = DateTime.Now ;
			}
			// Type 0 and any unknown type share the date-range format; types 2 to 5 show only the
			// start time and ignore the end time.
			switch (type) {
			case 0:
				default:
				return String.Format("{0:yyyy年MM月dd日} - {1:yyyy年MM月dd日}", beginDt,endDt);
			case 1:
				return String.Format("{0:MM/dd HH:mm} - {1:MM/dd HH:mm}", beginDt,endDt);
			case 2:
				return String.Format("{0:yyyy/MM/dd HH:mm}", beginDt);
			case 3:
				return String.Format("{0:HH:mm:ss}", beginDt);
			case 4:
				return String.Format("{0:yy/MM/dd HH:mm}", beginDt);
			case 5:
				return String.Format("{0:HH:mm}", beginDt);
			}

		}

		/// <summary>
		/// 是否为url链接
		/// </summary>
		/// <returns><c>true</c>, if media link was ised, <c>false</c> otherwise.</returns>
		/// <param name="url">URL.</param>
		public static bool isHttpLink(string txt){
			if (string.IsNullOrEmpty (txt))
				return false;
			string ntxt = txt.ToLower ();
			if (ntxt.StartsWith("http") || ntxt.StartsWith ("www.")) {
				return true ;
			} else {
				return false ;
			}

		}
		/// <summary>
		/// 是否为mp4文件
		/// </summary>
		/// <returns><c>true</c>, if m p4 file was ised, <c>false</c> otherwise.</returns>
		/// <param name="url">URL.</param>
		public static int isMediaLink(string txt){
			string ntxt = txt.ToLower ();
			if (ntxt.EndsWith (".mp4")
				|| ntxt.EndsWith (".avi") || ntxt.EndsWith (".mov")
				|| ntxt.EndsWith (".mpeg")|| ntxt.EndsWith (".mpg")
				) {
				return 1 ;
			}else if( ntxt.EndsWith (".wav") || ntxt.EndsWith (".mp3")
				|| ntxt.EndsWith (".wma") ){
				return 2 ;
			}else if( ntxt.EndsWith (".jpg") || ntxt.EndsWith (".jpeg")
                || ntxt.EndsWith (".png") || ntxt.EndsWith (".gif")
                || ntxt.EndsWith (".bmp")
            ){
				return 3 ;           
            }
            else if( ntxt.EndsWith (".bgt")) {
                return 4 ;
            }else if ( ntxt.EndsWith(".srt") ) {
                return 5;
            }
            else
            {
                return -1;
            }          
		}



		/// <summary>
		/// Writes 4 bytes per float in machine byte order, so three floats give 12 bytes;
		/// byteArr2FloatArr reverses it.
		/// </summary>
		public static byte[] floatArr2ByteArr(float[] datas) {
			int length = datas.Length ;

			int itemLength = 4 ;
			byte[] result = new byte[length * itemLength] ;//重新定义一个byte[]长度为4倍的float
			for(int i = 0 ; i < length ; i ++) {
				BitConverter.GetBytes(datas[i]).CopyTo(result,itemLength * i) ;
			}

			return result;
		}

		/// <summary>
		/// Same layout as floatArr2ByteArr, read back by byteArr2IntArr.
		/// </summary>
		public static byte[] intArr2ByteArr(int[] datas) {
			int length = datas.Length ;

			int itemLength = 4 ;
			byte[] result = new byte[length * itemLength] ;//重新定义一个byte[]长度为4倍的int
			for(int i = 0 ; i < length ; i ++) {
				BitConverter.GetBytes(datas[i]).CopyTo(result,itemLength * i) ;
			}

			return result;
		}

		public static byte[] shortArr2ByteArr(short[] datas){
			int length = datas.Length ;
			// An empty input returns one zero byte rather than an empty array.
			if(length == 0) {
				return new byte[1] ;
			}
			int itemLength = 2 ;
			byte[] result = new byte[length * itemLength] ;//重新定义一个byte[]长度为2倍的short
			for(int i = 0 ; i < length ; i ++) {
				BitConverter.GetBytes(datas[i]).CopyTo(result,itemLength * i) ;
			} 
			return result; 		
		} 

        /// <summary>
        /// Both ends are inclusive, so (src, 2, 4) copies three elements. EndIndex = StartIndex - 1
        /// gives an empty array, while a smaller EndIndex makes a negative array size and throws
        /// OverflowException, which this catch does not handle.
        /// </summary>
        public static short[] SplitArray(short[] Source, int StartIndex, int EndIndex)
        {
            try
            {
                short[] R = new short[EndIndex - StartIndex + 1];
                for (int n = 0; n <= EndIndex - StartIndex; n++)
                {
                    R[n] = Source[n + StartIndex];
                }
                return R;
            }
            catch (IndexOutOfRangeException ex)
            {
                throw new Exception(ex.Message);
            }
        }

		/// <summary>
		/// Trailing bytes that do not fill a whole float are ignored, so 10 bytes give 2 floats.
		/// </summary>
		public static float[] byteArr2FloatArr(byte[] datas) {
			int itemLength = 4 ;
			int dlength = datas.Length / itemLength ;
			float[] result = new float[dlength];//重新定义一个float[]
			for(int i = 0 ; i < dlength ; i ++) {
				result[i] = BitConverter.ToSingle(datas,i * itemLength) ;
			}
			return result ;
		}

		/// <summary>
		/// Same 4-byte grouping as byteArr2FloatArr, so leftover bytes are dropped.
		/// </summary>
		public static int[] byteArr2IntArr(byte[] datas) {
			int itemLength = 4 ;
			int dlength = datas.Length / itemLength ;
			int[] result = new int[dlength];//重新定义一个int[]
			for(int i = 0 ; i < dlength ; i ++) {
				result[i] = BitConverter.ToInt32(datas,i * itemLength) ;
			}
			return result ;
		}

		/// <summary>
		/// Keeps every even-index sample, halving the count: 32000 samples give 16000. The input
		/// length should be even, because the output has length / 2 slots while the loop visits
		/// every even index.
		/// </summary>
		public static float[] convert32to16k(float[] bytes) {
			int length = bytes.Length ;
			float[] byte16 = new float[length / 2];
			int j = 0 ;
			for (int i = 0; i < length; i+=2)
			{
				byte16[j ++] = bytes[i] ;
			}
			return byte16;
		}
    #region GUI 自动调整高度
    public static Vector2 GetPreferredSize(GameObject obj)
    {
        // Forces the layout to be rebuilt first so the sizes read below are current. The object
        // needs a RectTransform and a ContentSizeFitter.
        LayoutRebuilder.ForceRebuildLayoutImmediate(obj.GetComponent<RectTransform>());

        return new Vector2(
            HandleSelfFittingAlongAxis(0, obj),
            HandleSelfFittingAlongAxis(1, obj));
    }

    /// <summary>
    /// Axis 0 is horizontal and 1 is vertical. MinSize fitting reads the minimum size; every other
    /// mode, Unconstrained included, reads the preferred size.
    /// </summary>
    private static float HandleSelfFittingAlongAxis(int axis,GameObject obj)
    {
        ContentSizeFitter.FitMode fitting = (axis == 0 ? obj.GetComponent<ContentSizeFitter>().horizontalFit : obj.GetComponent<ContentSizeFitter>().verticalFit);
        if (fitting == ContentSizeFitter.FitMode.MinSize)
        {
            return LayoutUtility.GetMinSize(obj.GetComponent<RectTransform>(), axis);
        }
        return LayoutUtility.GetPreferredSize(obj.GetComponent<RectTransform>(), axis);
    } 
    #endregion
    #region 时间戳转换

    /// <summary>
    /// 时间戳转换年月日时分秒字符串
    /// </summary>
    /// <param name="timeStamp">时间戳</param>
    /// <param name="type">1:yyyy/MM/dd 2:yyyy/MM/dd HH:mm:ss 3:yyyy-MM-dd 4:yyyy-MM-dd HH:mm:ss 5:HH:mm:ss 6:mm:ss</param>
    /// <returns></returns>
	public static string GetTime(string timeStamp,int type = 0)
	{
		DateTime dtStart = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));

		string timeStampStr = timeStamp;
		if (timeStampStr.Contains (".")) {
				timeStampStr = timeStampStr.Substring(0, timeStampStr.IndexOf ("."));
		}   

		long lTime = long.Parse(timeStampStr + "0000000");

		TimeSpan toNow = new TimeSpan(lTime);
		string format = "yyyy.MM.dd";
		switch(type)
		{
		case 1:
			format = "yyyy/MM/dd";
			break;
		case 2:
			format = "yyyy/MM/dd HH:mm:ss";
			break;
		case 3:
			format = "yyyy-MM-dd";
			break;
		case 4:
			format = "yyyy-MM-dd HH:mm:ss";
			break;
		case 5:
			format = "HH:mm:ss";
			break;
		case 6:
			format = "mm:ss";
			break;
		}
		
		return dtStart.Add(toNow).ToString(format);
	}
    #endregion
    #region 时间戳
    public static int getTimeStamp() {
        // Integer division truncates the milliseconds to whole seconds.
        return (int)(CSUtilTools.currentMillisecond() / 1000u);
    }

    #endregion

    /// <summary>
    /// U2m消息播放数量处理
    /// </summary>
    /// <param name="count"></param>
    /// <returns></returns>
	public static string convertPlayCount(int count){
		if (count < 1000) {
			return count.ToString();
		} else {
			int a = 0 ;
			if(count >= 1000 && count < 10000){
				float f = count / 1000f ;
				string str = string.Format("{0:f1}",  f);
				return str + "k";
			}else if(count >= 10000){
				float f = count / 10000f;
				string str = string.Format("{0:f1}",  f);
               if (str.Contains(".0"))
               {
                   str = str.Substring(0, str.Length - 2);
               }
				return str + "w";
			}
            else return a.ToString();

		}
	}

    /// <summary>
    /// 将以秒为单位的时间数字转换成[分钟]：[秒数]的格式字符串
    /// </summary>
    /// <param name="second"></param>
    /// <returns></returns>
	public static string GetMinuteWithSecond(float second)
	{
		// Minutes are floored and seconds truncated, with seconds padded to two digits and minutes
		// left unpadded, so 125.7 gives "2:05" and 600 gives "10:00".
		int MinuteCount = (int)Math.Floor(second/60);
		int SecondCount = (int)(second%60);
		string SecondShow = SecondCount.ToString();
		if(SecondShow.Length==1)
		{
			SecondShow="0"+SecondShow;
		}

        return MinuteCount +":"+SecondShow;

	}
}
