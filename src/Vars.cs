/*
 * Loads typed settings from the XML text asset Common/dat/vars into one dictionary and serves them
 * through typed getters on a lazily created shared instance. Load parses each child of the root by
 * its tag name, uses its first attribute as the key, and can scale values by factors read from the
 * root's attributes. ParseFactor writes per-element state into fields that ApplyFactor, GetXfactor
 * and GetYfactor then read, so those calls only make sense inside that loop. Getters return a
 * fixed fallback for missing keys.
 */
using UnityEngine;
using System;
using System.Xml;
using System.Globalization;
using System.Collections;
using System.Collections.Generic;

public class Vars
{

	/// <summary>
	/// Modes are compared one at a time and are never combined as bit flags. ApplyFactor leaves
	/// values untouched in NOTUSEFACTOR and USEFACTOR_CUSTOM_CENTER_DIST; the point and rect cases
	/// handle the latter themselves.
	/// </summary>
	private enum factorType
	{
		NOTUSEFACTOR = 0, 	// False - So no factor used or invalid values for factor.
		USEFACTOR = 1, 		// Uses XFactor to Set X and YFactor to Setr Y
		USEFACTOR_ROUND = 2, // USEFACTOR + Mathf.Round()
		USEFACTOR_CUSTOM = 4, // In order to use an especific factor
		USEFACTOR_CUSTOM_ROUND = 8,// Use custom + Mathf.Round()
		USEFACTOR_CUSTOM_CENTER_DIST = 16, // Use custom XY factor. Place a point relative to center using horiz. & vert. suggested resolution - designed to approximate
	}

	public class VarFont 
	{
		internal string fileName;
		float _size;
		
		internal VarFont(string fn, float s){fileName=fn;_size=s;}
		public int size { get {return Mathf.RoundToInt(_size);}}
		/// <summary>
		/// Looks the font up under Common/fonts/ on every access, and logs an error and returns
		/// null when it is not there.
		/// </summary>
		public Font ttf { get 
			{
				Font ttfont = Resources.Load("Common/fonts/"+fileName) as Font;
				if( ttfont == null )
					Debug.Log("@@@@@@@@@@@ ERROR: Font \"" + fileName + "\" not found in Resources/Common/fonts/ ");
				return ttfont;
			}
		}
		public UIFont font {
			get 
			{
				UIFont myFont		= new UIFont();
				myFont.dynamicFont	= Resources.Load("Common/fonts/"+fileName) as Font;
				if( myFont == null )
					Debug.Log("@@@@@@@@@@@ ERROR: Font \"" + fileName + "\" not found in Resources/Common/fonts/ ");
				return myFont;
			}
		}
	}

	/// <summary>
	/// Stays null until a Load overload has run, and every getter reads it directly, so calling a
	/// getter earlier throws NullReferenceException.
	/// </summary>
	private Dictionary<string, object> dic;

	static Vars instance = null;

	bool loadedAsync = false;

	public static Vars i {
		get{
			if( instance==null) instance = new Vars();
			return instance;
		}
	}

	public static Vars GetInstance()
	{
		if( instance==null) instance = new Vars();
		return instance;
	}

	public bool IsLoaded() { return loadedAsync; }

	/// <summary>
	/// Coroutine form of loading. It waits on the Resources request, hands the asset text to a
	/// ThreadedCallback running Load(string), and yields once per frame until IsDone. Only this
	/// path sets the flag that IsLoaded reads, and cb runs after parsing has finished.
	/// </summary>
	public IEnumerator LoadAsync( System.Action cb )
	{
		loadedAsync = false;

		ResourceRequest request = Resources.LoadAsync( "Common/dat/vars", typeof( TextAsset ) );

		yield return request;

		TextAsset file					= request.asset as TextAsset;

		ThreadedCallback<string> loadingThread = new ThreadedCallback<string>(); 
		loadingThread.callback			= Load;
		loadingThread.param1			= file.text;
		loadingThread.Start();
		while( false == loadingThread.IsDone )
		{
			yield return null;
		}


		loadedAsync						= true;

		if( cb != null )
			cb();
	}

	/// <summary>
	/// Synchronous form that parses on the calling thread. It leaves loadedAsync unchanged, so
	/// IsLoaded does not report true after it.
	/// </summary>
	public void Load()
	{
		Load( (Resources.Load("Common/dat/vars",typeof(TextAsset)) as TextAsset).text );
	}

	/// <summary>
	/// Builds a fresh dictionary each time, so a reload replaces all earlier values. ChildNodes[1]
	/// is taken as the root, which expects one node, such as an XML declaration, to come before it.
	/// </summary>
	private void Load( string text )
	{
		Debug.Log("VARS:   varsiParsing XML text");

		XmlNode xmlVars;
		XmlDocument xDoc = new XmlDocument();
		xDoc.XmlResolver = null;
		xDoc.LoadXml( text );
	
		dic = new Dictionary<string, object>( xDoc.ChildNodes[1].ChildNodes.Count );
	
		Debug.Log ("VARS:   Looking for data in vars.xml: "+xDoc.ChildNodes[1].ChildNodes.Count + " nodes to go." );
	
		xmlVars = xDoc.ChildNodes[1];
		// Factors are read by attribute position, not name: the root's second attribute is the X
		// factor and its first is the Y factor.
		xfactor = float.Parse(xDoc.ChildNodes[1].Attributes[1].InnerText, CultureInfo.InvariantCulture);
		yfactor = float.Parse(xDoc.ChildNodes[1].Attributes[0].InnerText, CultureInfo.InvariantCulture);
	
	
		string type = string.Empty;
		string[] tmp_str;
		float valueX, valueY, sizeX, sizeY;
	
		// Each element has its own try block, so a bad value is logged and only that entry is
		// skipped.
		foreach( XmlNode item in xmlVars )
		{
			try{
				// The comment test runs first because comment nodes carry no attributes. A key
				// that appears again is ignored, so the first definition wins.
				if( (!item.Name.Equals( "#comment" )) && !dic.ContainsKey( item.Attributes[0].Value ))
				{
					type = item.Name;
					// Reset for each element so that a factor from the previous element cannot
					// carry over. The value -1 tells GetYfactor that no separate Y factor was
					// given.
					currentFactorY = -1f;
					useFactor = factorType.NOTUSEFACTOR;
					if((item.Attributes.Count) > 1 && item.Attributes[1].Name.Equals("usefactor")) 
					{
						ParseFactor(item.Attributes[1].InnerText);
					}
	
					switch( type )
					{ 
					// The cast truncates after scaling: 5 with factor 1.5 gives 7.5 and is stored
					// as 7, while the round mode stores Mathf.Round(7.5) = 8.
					case "int":
						if(useFactor!=factorType.NOTUSEFACTOR)
							dic.Add( item.Attributes[0].Value, (int)(ApplyFactor(float.Parse( item.InnerText, CultureInfo.InvariantCulture ), currentFactor))); 
						else
							dic.Add( item.Attributes[0].Value, (int)float.Parse( item.InnerText, CultureInfo.InvariantCulture )); 
						break;
	
					case "float":
						if(useFactor!=factorType.NOTUSEFACTOR)
							dic.Add( item.Attributes[0].Value, ApplyFactor(float.Parse( item.InnerText, CultureInfo.InvariantCulture ), currentFactor)); 
						else
							dic.Add( item.Attributes[0].Value, float.Parse( item.InnerText, CultureInfo.InvariantCulture ));
						break;
	
					case "point":
						valueX = float.Parse(item.InnerText.Split(',')[0], CultureInfo.InvariantCulture);
						valueY = float.Parse(item.InnerText.Split(',')[1], CultureInfo.InvariantCulture);
	
						if(useFactor == factorType.USEFACTOR_CUSTOM_CENTER_DIST)
						{
							// Centre-pivot points become offsets from screen centre; Y is flipped
							// against a 480-unit design height. centerPivot sets currentFactor
							// to the Y factor.
							valueX = valueX*xfactor - ResolutionHelper.screenWidth/2f;
							// For example, "100,80" with both factors 2 on a 640 by 480 screen
							// gives X = 200 - 320 = -120 and Y = (480 - 80) * 2 - 240 = 560.
							valueY = (480f-valueY)*currentFactor - ResolutionHelper.screenHeight/2f;
						}
						else if(useFactor!=factorType.NOTUSEFACTOR)
						{
						 
							// In the x, y, round and yround modes the two getters return the root
							// factors, so X is scaled by the X factor and Y by the Y factor,
							// whichever of those modes was named.
							valueX = ApplyFactor(valueX, GetXfactor());
							valueY = ApplyFactor(valueY, GetYfactor());
						}
						dic.Add( item.Attributes[0].Value, new Vector2(valueX, valueY));
						break;
	
					case "size":
						sizeX = float.Parse(item.InnerText.Split(',')[0], CultureInfo.InvariantCulture);
						sizeY = float.Parse(item.InnerText.Split(',')[1], CultureInfo.InvariantCulture);
						if(useFactor!=factorType.NOTUSEFACTOR)
						{
							sizeX = ApplyFactor(sizeX, GetXfactor());
							sizeY = ApplyFactor(sizeY, GetYfactor());
						}
						dic.Add( item.Attributes[0].Value,new Size2D(sizeX,sizeY));
						break;
	
					case "rect":
					
						tmp_str = item.InnerText.Split(',');
						valueX = float.Parse(tmp_str[0], CultureInfo.InvariantCulture);
						valueY = float.Parse(tmp_str[1], CultureInfo.InvariantCulture);
						sizeX = float.Parse(tmp_str[2], CultureInfo.InvariantCulture);
						sizeY = float.Parse(tmp_str[3], CultureInfo.InvariantCulture);
	
					
						// In centerPivot mode all four numbers use the Y factor and the position
						// is negated, so "10,20,30,40" with Y factor 2 becomes Rect(-20, -40, 60,
						// 80).
						if(useFactor == factorType.USEFACTOR_CUSTOM_CENTER_DIST)
						{
							sizeX *= currentFactor;
							sizeY *= currentFactor;
							valueX *= -currentFactor;
							valueY *= -currentFactor;
						}
						else if(useFactor!=factorType.NOTUSEFACTOR)
						{
							valueX = ApplyFactor(valueX, GetXfactor());
							valueY = ApplyFactor(valueY, GetYfactor());
							sizeX = ApplyFactor(sizeX, GetXfactor());
							sizeY = ApplyFactor(sizeY, GetYfactor());
						}
						dic.Add( item.Attributes[0].Value, new Rect(valueX,valueY,sizeX,sizeY));
						break;
	
					case "array":
						tmp_str = item.InnerText.Split(',');
						dic.Add( item.Attributes[0].Value,tmp_str);
						// ahora podemos multiplicar los valores del array por un factor :S en este caso por X!
						if((item.Attributes.Count) > 1 && item.Attributes[1].Name.Equals("usefactor")) 
						{
							// Only the second character of the usefactor text is kept, so "@3"
							// stores "3", which GetIntArray later parses as an integer multiplier.
							dic.Add( item.Attributes[0].Value + "_usefactor",item.Attributes[1].Value[1] + string.Empty);
						}
						tmp_str = null;
						break;
	
					case "color":
						dic.Add( item.Attributes[0].Value, ParseColor(item.InnerText));
						break;
	
					case "range":
						tmp_str = item.InnerText.Split(',');
						valueX = float.Parse( tmp_str[0], CultureInfo.InvariantCulture);
						valueY = float.Parse(tmp_str[1], CultureInfo.InvariantCulture);
						
						if(useFactor!=factorType.NOTUSEFACTOR)
						{
							valueX = ApplyFactor(valueX, currentFactor);
							valueY = ApplyFactor(valueY, currentFactor);
						}
	
						dic.Add( item.Attributes[0].Value, new Range(valueX, valueY, Interpolation.Parse(tmp_str.Length >= 3 ? tmp_str[2] : string.Empty)));
						
						
						break;
	
					case "string":
						dic.Add( item.Attributes[0].Value, item.InnerText);
						break;
						
					// The text has the form file:size, and only the size is scaled: "body:14" with
					// factor 1.5 keeps file "body" and size 21.
					case "font":
						tmp_str = item.InnerText.Split(':');
						valueY = float.Parse(tmp_str[1], CultureInfo.InvariantCulture);
						
						if(useFactor!=factorType.NOTUSEFACTOR)
						{
							valueY = ApplyFactor(valueY, currentFactor);
						}
						
						VarFont ff = new VarFont(tmp_str[0],valueY);						
						dic.Add( item.Attributes[0].Value, ff );
						break;
	
					}
				}
	
			}catch(Exception e){
				Debug.Log("VARS:   Error loading varsof id : "+item.Attributes["id"].Value + " - type "+type + ": " + e.Message);
			}
		}
	}

	private float ApplyFactor(float value, float factor)
	{
		switch(useFactor)
		{
		case factorType.USEFACTOR:
			return value*factor;
		case factorType.USEFACTOR_ROUND:
			return Mathf.Round(value*factor);
		case factorType.USEFACTOR_CUSTOM:
			return value*factor;
		case factorType.USEFACTOR_CUSTOM_ROUND:
			return Mathf.Round(factor*value);
		default:
			return value;
		}
	}
	
	private void ParseFactor(string factorStr)
	{
		if(factorStr.Equals("true") || factorStr.Equals("x"))
		{
			useFactor = factorType.USEFACTOR;
			currentFactor = xfactor;
		}
		else if(factorStr.Equals("y")) 
		{
			useFactor = factorType.USEFACTOR;
			currentFactor = yfactor;
		}
		
		else if(factorStr.Equals("round")) 
		{
			useFactor = factorType.USEFACTOR_ROUND;
			currentFactor = xfactor;
		}
		else if(factorStr.Equals("yround")) 
		{
			useFactor = factorType.USEFACTOR_ROUND;
			currentFactor = yfactor;
		}
		else if(factorStr.Equals("centerPivot"))
		{	
			useFactor = factorType.USEFACTOR_CUSTOM_CENTER_DIST;
			currentFactor = yfactor;
		}
		else if(factorStr[0]== '@')
		{
			useFactor = factorType.USEFACTOR_CUSTOM;
			factorStr = factorStr.Substring(1);
			
			//To set different X,Y
			if(factorStr.Contains(","))
			{
				string[] tmp = factorStr.Split(',');
				currentFactor = float.Parse(tmp[0], CultureInfo.InvariantCulture);
				currentFactorY = float.Parse(tmp[1], CultureInfo.InvariantCulture);
			}
			else
			{
				currentFactor = float.Parse(factorStr, CultureInfo.InvariantCulture);
			}
		}
	}
	
	private float GetXfactor()
	{
		if(useFactor == factorType.USEFACTOR_CUSTOM || useFactor == factorType.USEFACTOR_CUSTOM_ROUND)
			return currentFactor;
		else
			return xfactor;
	}
	
	private float GetYfactor()
	{
		float ret = (currentFactorY <= 0?currentFactor:currentFactorY);
		if(useFactor == factorType.USEFACTOR_CUSTOM || useFactor == factorType.USEFACTOR_CUSTOM_ROUND)
			return ret;
		else
			return yfactor;	
	}
	
	// for example #00FF00 or (ergo) 0x00FF00
	// or #00FF00FF OR 0x00FF00FF for transparent
	private Color ParseColor(string txt)
	{
		if(txt.Length >= 6)
		{
			Color ret = new Color();
			// Length parity picks the prefix to strip: "0x00FF00" (8 characters) loses 0x,
			// "#00FF00" (7) loses #, and a bare "00FF00" (6) is kept as it is.
			if(txt.Length % 2 == 0) // we have to clean the 0x (one hex color is two chars)
			{
				txt = txt.Replace("0x", string.Empty);
			}
			else
				txt = txt.Replace('#', ' ');
			
			txt = txt.Trim().ToLower();
			ret.r = HexToNormal(txt[0], txt[1]);
			ret.g = HexToNormal(txt[2], txt[3]);
			ret.b = HexToNormal(txt[4], txt[5]);
			if(txt.Length == 8)
				ret.a = HexToNormal(txt[6], txt[7]);
			else
				ret.a = 1f;
			return ret;
		}
		else
			return Color.white;
	}
	
	/// <summary>
	/// Expects lowercase digits, which ParseColor guarantees: "ff" gives 255/255 = 1 and "80" gives
	/// 128/255, about 0.5.
	/// </summary>
	private float HexToNormal(char c1, char c2)
	{
		float ret = (c1 >= '0' && c1 <= '9' ? (c1 - '0')*16 : (c1 - 'a' + 10)*16);
		ret += (c2 >= '0' && c2 <= '9' ? c2 - '0' : c2 - 'a' + 10);
		return ret /255f; 
	}
	
	private factorType useFactor;

	private float xfactor;
	private float yfactor;
	private float currentFactor;
	private float currentFactorY;

	public object GetObject( string key )
	{
		object ret;
		if( dic.TryGetValue( key, out ret ) )
			return ret;
		
		return null;
	}

	public bool HasKey( string _key )
	{
		return dic.ContainsKey( _key );
	}

	// returns the platform or market specific value if it exists, otherwise the generic value.
	public T GetDomainSpecificValue<T>( string _key, string _domain, bool _useFallback = true )
	{
		// A domain value is stored under "domain:key", so key "speed" with domain "web" reads
		// "web:speed". If that key is absent and fallback is allowed, the plain key is used;
		// otherwise the result is default(T).
		string key = this.GetKeyForDomain( _key, _domain );
		if( this.Exists( key ) )
		{
			return this.GetValue<T>( key );
		}
		
		if( _useFallback && this.Exists( _key ) )
		{
			return this.GetValue<T>( _key );
		}
		
		return default(T);
	}

	// returns the platform specific value if it exists, otherwise the generic value.
	public T GetPlatformSpecificValue<T>( string _key )
	{
		return this.GetDomainSpecificValue<T>( _key, ValleRia.Core.SW.CurrentPlatformName );
	}

	// returns the market specific value if it exists, otherwise the generic value.
	public T GetMarketSpecificValue<T>( string _key )
	{
		return this.GetDomainSpecificValue<T>( _key, ValleRia.Core.SW.CurrentPlatformMarketName );
	}
	
	public string GetKeyForDomain( string _key, string _domain )
	{
		return _domain + ":" + _key;
	}

	/// <summary>
	/// Picks a typed getter by T, so a missing key returns that getter's fallback rather than
	/// default(T); for example, GetValue&lt;Color&gt; returns white. A type with no branch, such as
	/// bool, returns default(T).
	/// </summary>
	public T GetValue<T>( string _key )
	{
		object ret = default(T);
		if( typeof(T) == typeof(int) )
		{
			ret = GetInt( _key );
		}
		else if( typeof(T) == typeof(float) )
		{
			ret = GetFloat( _key );
		}
		else if( typeof(T) == typeof(string) )
		{
			ret = GetString( _key );
		}
		else if( typeof(T) == typeof(Vector2) )
		{
			ret = GetPoint2( _key );
		}
		else if( typeof(T) == typeof(Vector3) )
		{
			ret = GetPoint3( _key );
		}
		else if( typeof(T) == typeof(Size2D) )
		{
			ret = GetSize( _key );
		}
		else if( typeof(T) == typeof(Range) )
		{
			ret = GetRange( _key );
		}
		else if( typeof(T) == typeof(Rect) )
		{
			ret = GetRect( _key );
		}
		else if( typeof(T) == typeof(Color) )
		{
			ret = GetColor( _key );
		}
		else if( typeof(T) == typeof(VarFont) )
		{
			ret = GetFont( _key );
		}
		return (T)ret;
	}

	/// <summary>
	/// Convert.ToInt32 rounds a stored float to the nearest integer, with halves going to even, so
	/// 2.5 gives 2 and 3.5 gives 4. A non-numeric entry such as a Vector2 throws
	/// InvalidCastException.
	/// </summary>
	public int GetInt(string key)
	{
		object ret;
		if(dic.TryGetValue(key,out ret))
			return Convert.ToInt32(ret);
				
		return 0;
	}
	
	public float GetFloat(string key)
	{
		object ret;
		if(dic.TryGetValue(key,out ret))
			return Convert.ToSingle(ret);
				
		return 0;
	}

	public string GetString(string key)
	{
		object ret;
		if(dic.TryGetValue(key,out ret))
			return (string)ret;
				
		return string.Empty;
	}
	
	public Vector2 GetPoint2(string key)
	{
		object ret;
		if(dic.TryGetValue(key,out ret))
			return (Vector2)ret;
				
		return Vector2.zero;
	}

	public Vector3 GetPoint3(string key)
	{
		object ret;
		if(dic.TryGetValue(key,out ret))
		{
			Vector2 foo = (Vector2) ret;
			return new Vector3(foo.x, foo.y);
		}
				
		return Vector3.zero;
	}

	/// <summary>
	/// Unlike the other single-value getters, a stored value of another type gives a zero size here
	/// instead of throwing.
	/// </summary>
	public Size2D GetSize(string key)
	{
		object ret;
		if(dic.TryGetValue(key,out ret))
			if(ret is Size2D) 
				return (Size2D)ret;
				
		return new Size2D(0f, 0f);
	}
	
	public Range GetRange(string key)
	{
		object ret;
		if(dic.TryGetValue(key,out ret))
			return (Range)ret;
				
		return new Range(0f, 0f);
	}

	public Rect GetRect(string key)
	{
		object ret;
		if(dic.TryGetValue(key,out ret))
			return (Rect)ret;
				
		return new Rect();
	}

	/// <summary>
	/// Only entries equal to YES after trimming, in any case, become true. The bool array replaces
	/// the strings in the dictionary, so later GetStringArray calls on this key return an empty
	/// array and the other array getters throw on the cast.
	/// </summary>
	public bool[] GetBoolArray(string key)
	{
		object ret;
		if(dic.TryGetValue(key,out ret))
		{
			if(ret is bool[])
				return (bool[])ret;
			else // Is a valid string[] and have to parse to bool[]
			{
				string[] strArr = (string[]) ret;
				bool[] boolArr = new bool[strArr.Length];
				for(int i=0; i<strArr.Length;i++)
				{
					boolArr[i] = strArr[i].Trim().ToUpper().Equals("YES");
				}
				dic.Remove(key);
				dic.Add(key, boolArr);
				return boolArr;			
			}
		}
		else
			return new bool[0];

                
	}

	public float[] GetFloatArray(string key)
	{
		object ret;
		if(dic.TryGetValue(key,out ret))
		{
			if(ret is float[])
				return (float[])ret;
			else // Is a valid string[] and have to parse to float[]
			{
				string[] strArr = (string[]) ret;
				float[] intArr = new float[strArr.Length];
				for(int i=0; i<strArr.Length;i++)
				{
					intArr[i] = float.Parse(strArr[i], CultureInfo.InvariantCulture);
				}
				dic.Remove(key);
				dic.Add(key, intArr);
				return intArr;			
			}
		}
		else
			return new float[0];	
	}

	/// <summary>
	/// Each value is multiplied by the key's _usefactor entry when Load stored one, so "1,2,3" with
	/// "3" gives {3, 6, 9}. A bad entry throws before the stored strings are replaced.
	/// </summary>
	public int[] GetIntArray(string key)
	{
		object ret;
		if(dic.TryGetValue(key,out ret))
		{
			if(ret is int[])
				return (int[])ret;
			else // Is a valid string[] and have to parse to int[]
			{
				string[] strArr = (string[]) ret;
				int[] intArr = new int[strArr.Length];
				object usefactor;
				if(dic.TryGetValue(key + "_usefactor", out usefactor))
				{
					int factor = int.Parse((string) usefactor);
					for(int i=0; i<strArr.Length;i++)
					{
						intArr[i] = (int.Parse(strArr[i])*factor);
					}
				}
				else
				{
					for(int i=0; i<strArr.Length;i++)
					{
						intArr[i] = int.Parse(strArr[i]);
					}
				}
				dic.Remove(key);
				dic.Add(key, intArr);
				return intArr;			
			}
		}
		else
			return new int[0];
	}
	
	/// <summary>
	/// Keeps the first character of each entry, and empty entries stay '\0', so "a,,bc" gives {'a',
	/// '\0', 'b'}.
	/// </summary>
	public char[] GetCharArray(string key)
	{
		object ret;
		if(dic.TryGetValue(key,out ret))
		{
			if(ret is char[])
				return (char[])ret;
			else // Is a valid string[] and have to parse to char[]
			{
				string[] strArr = (string[]) ret;
				char[] charArr = new char[strArr.Length];
				for(int i=0; i<strArr.Length;i++)
				{
					if(strArr[i].Length > 0)
					{
						charArr[i] = strArr[i][0];
						
					}
				}
				dic.Remove(key);
				dic.Add(key, charArr);
				return charArr;			
			}
		}
		else
			return new char[0];
	}
	
	
	/// <summary>
	/// Returns the stored array itself, so any change the caller makes shows up in later reads.
	/// </summary>
	public string[] GetStringArray(string key)
	{
		object ret;
		if(dic.TryGetValue(key,out ret))
			if(ret is string[]) 
				return (string[])ret;

		return new string[0];
	}
	
	public Color GetColor(string key)
	{
		object ret;
		if(dic.TryGetValue(key,out ret))
			return (Color)ret;

		return Color.white;
	}

	public VarFont GetFont(string key)
	{
		object ret;
		if(dic.TryGetValue(key,out ret))
			return (VarFont)ret;
				
		return null;
	}

	public bool Exists(string key)
	{
		object ret;
		return dic.TryGetValue( key, out ret );
	}
}
