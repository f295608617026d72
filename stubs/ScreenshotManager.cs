// Stand-in for the ScreenshotManager photo-gallery plug-in: saving writes the last image as a PNG
// into a folder named after the album under the system's temporary folder.
using System;
using System.Collections;
using System.IO;
using UnityEngine;

public class ScreenshotManager : MonoBehaviour
{
	public delegate void ScreenshotFinishedDelegate();
	public delegate void ImageFinishedDelegate();

	public static event ScreenshotFinishedDelegate ScreenshotFinishedSaving;
	public static event ImageFinishedDelegate ImageFinishedSaving;

	public static string lastImagePath;
	static Texture2D lastImage;

	public static void SetLastImage(Texture2D image)
	{
		lastImage = image;
	}

	/// <summary>Writes at the end of the frame, as the gallery does, then raises ImageFinishedSaving
	/// when callEvent is true.</summary>
	public static IEnumerator Save(string fileName, string albumName, bool callEvent)
	{
		yield return new WaitForEndOfFrame();
		string folder = Path.Combine(Path.GetTempPath(), albumName);
		Directory.CreateDirectory(folder);
		lastImagePath = Path.Combine(folder, fileName + ".png");
		File.WriteAllBytes(lastImagePath, lastImage.EncodeToPNG());
		Console.WriteLine("saved " + lastImagePath);
		if (callEvent && ImageFinishedSaving != null)
			ImageFinishedSaving();
	}
}
