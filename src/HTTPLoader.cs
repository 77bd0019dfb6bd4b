/*
 * Wraps one Unity WWW request: the constructor fixes the URL and, with form data, makes it a POST;
 * load() runs as a coroutine, waits for the response plus half a second, then raises LoadComplete
 * with either the text or the error. Setting the static forceNoCache before construction appends
 * an r query parameter.
 */
using System;
using System.Collections;
using UnityEngine;

/**
 * Class for loading data from server. It's using WWW class from Unity 3d.
 */
public class HTTPLoader {

	public struct HTTPResult {
		 public string content;
		 public string error;
		
		 public HTTPResult (string _content, string _error) {
			content = _content;
			error = _error;
		}
	}
	
	//the delegate
   	public delegate void LoadCompleteListener( HTTPResult result );
   	//the event
   	public event LoadCompleteListener  LoadComplete;
   	
   	private WWWForm formData;
	
	private string url;
	
	public static bool forceNoCache = false;
	
	/**
	 * Constructor
	 */
	public HTTPLoader( string address ) {
		url = address;
		
		if (forceNoCache) {
			// Uses '&' when the address already has a query string, else '?', so 'page?x=1'
			// becomes 'page?x=1&r=' plus the value.
			Randomizer r = new Randomizer(1, 10000);
			if (url.Contains("?")) {
				url = url+"&r="+r.getSemi();
			} else {
				url = url+"?r="+r.getSemi();
			}
		}
	}
	
	/**
	 * Constructor
	 */
	public HTTPLoader( string address, WWWForm data ) {
		url = address;
		
		if (forceNoCache) {
			Randomizer r = new Randomizer(1, 10000);
			if (url.Contains("?")) {
				url = url+"&r="+r.getSemi();
			} else {
				url = url+"?r="+r.getSemi();
			}
		}
		
		formData = data;
	}
	
	public string address {
		get {
			return url;
		}
	}
	
	public IEnumerator load() {
		WWW loader;
		
		if (formData != null) {
			loader = new WWW( url, formData );
		} else {
			loader = new WWW( url );
		}
		
		yield return loader;
		
		yield return new WaitForSeconds (0.5f);
		
		// The result is dropped if nobody has subscribed by now; a null or empty error counts as
		// success.
		if (LoadComplete != null) {
			if (loader.error == string.Empty || loader.error == null) {
				LoadComplete (new HTTPResult (loader.text, string.Empty));
			} else {
				LoadComplete (new HTTPResult (string.Empty, loader.error));
			}
		}
	}
	
	public object dispatchEvent(WWW loader) {
		if (LoadComplete != null)
			LoadComplete (new HTTPResult (loader.text, loader.error));
		
		return null;
	}
}
