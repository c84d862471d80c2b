/*
 * Puts a picture on a GameObject's UITexture, either a locally stored profile picture for an
 * active sign-in method or a bundled default texture. SetProfilePicture picks the file path from
 * the requested size, and SetPlayerPicture reads and decodes that file. When the file can't be
 * read or the object lacks a UITexture, the code falls back to SetDefaultPicture, which returns
 * null only when no UITexture is found.
 */
using System;
using System.Linq;
using Brimenex.Core;
using ValleRia.Logging;
using ValleRia.StlAbstraction;
using ValleRia.Utils.String;
using UnityEngine;

public static class ProfilePicUtils
{
    public static UITexture SetProfilePicture(GameObject _go, ProfilePicSize _size)
    {
        Logger.Debug("Active auth methods: " +
                     StringUtils.Join(
                         Luminus.Instance.GetActiveAuthMethods().ToList().ConvertAll(item => item.Method), ", "));

        // Facebook is checked first, so when both facebook and google are active, the facebook
        // picture path is used.
        if (Luminus.Instance.IsAuthMethodActive("facebook"))
        {
            // Any size other than Large maps to PicSize.Normal.
            string profilePicPath = _size == ProfilePicSize.Large
                                        ? ZENLALIA.ZENLALIASocialUtils.GetProfilePicPath(
                                              ZENLALIAFacebookHelper.Instance.ProfilePicDir, PicSize.Large)
                                        : ZENLALIA.ZENLALIASocialUtils.GetProfilePicPath(
                                              ZENLALIAFacebookHelper.Instance.ProfilePicDir, PicSize.Normal);
            return SetPlayerPicture(_go, profilePicPath);
        }
        if (Luminus.Instance.IsAuthMethodActive("google"))
        {
            string profilePicPath = _size == ProfilePicSize.Large
                                        ? ZENLALIA.ZENLALIASocialUtils.GetProfilePicPath(
                                              ZENLALIA.ZENLALIAGoogleAccountHelper.Instance.ProfilePicDir, PicSize.Large)
                                        : ZENLALIA.ZENLALIASocialUtils.GetProfilePicPath(
                                              ZENLALIA.ZENLALIAGoogleAccountHelper.Instance.ProfilePicDir, PicSize.Normal);
            return SetPlayerPicture(_go, profilePicPath);
        }
        return SetDefaultPicture(_go);
    }

    private static UITexture SetPlayerPicture(GameObject _go, string _profilePicPath)
    {
        byte[] profilePicBytes = GetProfilePicData(_profilePicPath);
        // An empty or one-byte file is treated the same as a missing one.
        if (profilePicBytes == null || profilePicBytes.Length <= 1)
        {
            Logger.Error("Picture file is corrupted, will use the default picture instead.");
            return SetDefaultPicture(_go);
        }
        // The 1x1 size is only a starting point, since LoadImage replaces the texture's size and
        // pixels with the decoded image.
        var texture = new Texture2D(1, 1);
        bool result = texture.LoadImage(profilePicBytes);
        var component = _go.GetComponent<UITexture>();
        if (component == null)
        {
            Logger.Error("No UITexture component assigned to the user's profile picture.");
            return SetDefaultPicture(_go);
        }
        component.mainTexture = texture;
        return component;
    }

    private static UITexture SetDefaultPicture(GameObject _go)
    {
        var defaultPic = Resources.Load<Texture2D>("XHDPI/Common/profilePicture-atlas");
        UITexture component = _go.GetComponent<UITexture>();
        if (component == null)
        {
            Logger.Error("No UITexture component assigned to the facebook profile picture");
            // Callers receive null here and must check for it.
            return null;
        }
        component.mainTexture = defaultPic;
        return component;
    }

    private static byte[] GetProfilePicData(string _profilePicPath)
    {
        try
        {
            // A missing file returns null without any log entry, and only exceptions thrown while
            // reading are logged.
            if (File.Exists(_profilePicPath))
            {
                return File.ReadAllBytes(_profilePicPath);
            }
        }
        catch (Exception ex)
        {
            Logger.Error("Error while loading the local profile picture from " + _profilePicPath + " --> " + ex);
        }
        return null;
    }
}
