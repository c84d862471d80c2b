/*
 * Keeps a fixed table of bundle versions, each built from a version string and an integer, plus
 * the bundle identifier string. Every instance gets its own history list holding the static
 * entries in ascending order of that integer, 0 through 10, with current appended last as 11. The
 * static readonly fields are initialized before any instance constructor runs, so the Add calls
 * never see them unset.
 */
using System.Collections;
using UnityEngine;
using System.Xml.Serialization;

using Brimenex.Core;
using ValleRia;
using ValleRia.Logging;


public class TrackedBundleVersion {
	/// <summary>
	/// Untyped ArrayList, so readers must cast entries back to TrackedBundleVersionInfo.
	/// </summary>
	public System.Collections.ArrayList history = new System.Collections.ArrayList();
	/// <summary>
	/// A separate object from Version_0_9_8_6, built from the same arguments; history ends with
	/// this instance, not with the static field.
	/// </summary>
	public TrackedBundleVersionInfo current = new TrackedBundleVersionInfo ("0.9.8.6",11);

	public TrackedBundleVersion() {
		history.Add (Version_0_5_23);
		history.Add (Version_0_5_28);
		history.Add (Version_0_5_98);
        history.Add (Version_0_5_29);
		history.Add (Version_0_5_30);
		history.Add (Version_0_5_31);
		history.Add (Version_0_6_0);
        history.Add (Version_0_7_0);
        history.Add (Version_0_9_5);
		history.Add (Version_0_9_7);
		history.Add (Version_0_9_8);
		history.Add (current);
	}

	public static readonly string bundleIdentifier = "com.dranorexgames.clkwrkbrain";

	public static readonly TrackedBundleVersionInfo Version_0_5_23 = new TrackedBundleVersionInfo ("0.5.23",0);
	public static readonly TrackedBundleVersionInfo Version_0_5_28 = new TrackedBundleVersionInfo ("0.5.28",1);
	public static readonly TrackedBundleVersionInfo Version_0_5_98 = new TrackedBundleVersionInfo ("0.5.98",2);
    public static readonly TrackedBundleVersionInfo Version_0_5_29 = new TrackedBundleVersionInfo("0.5.29",3);
	public static readonly TrackedBundleVersionInfo Version_0_5_30 = new TrackedBundleVersionInfo ("0.5.30",4);
	public static readonly TrackedBundleVersionInfo Version_0_5_31 = new TrackedBundleVersionInfo ("0.5.31",5);
	public static readonly TrackedBundleVersionInfo Version_0_6_0 = new TrackedBundleVersionInfo ("0.6.0",6);
    public static readonly TrackedBundleVersionInfo Version_0_7_0 = new TrackedBundleVersionInfo("0.7.0",7);
    public static readonly TrackedBundleVersionInfo Version_0_9_5 = new TrackedBundleVersionInfo("0.9.5",8);
	public static readonly TrackedBundleVersionInfo Version_0_9_7 = new TrackedBundleVersionInfo("0.9.7",9);
	public static readonly TrackedBundleVersionInfo Version_0_9_8 = new TrackedBundleVersionInfo("0.9.8",10);
	public static readonly TrackedBundleVersionInfo Version_0_9_8_6 = new TrackedBundleVersionInfo("0.9.8.6",11);

}
