/*
 * Static Unity helpers for clearing, rescaling and retiming particles and animations, converting
 * colors, fitting sprites to the camera view, merging, scaling and saving textures, finding child
 * transforms by name, and raycasting against one named layer. The scale and speed helpers first
 * divide out the current factor and then apply the new one. Callers must therefore pass the factor
 * last applied, which the optional callback can store.
 */
using UnityEngine;
using System;
 
public static class cUnityUtil
{
	public static void ClearParticleSystem(GameObject gameObj)
	{
		if (gameObj == null) return;
		ParticleSystem[] particleSystemArray= gameObj.GetComponentsInChildren<ParticleSystem>();
		for (int i = 0; i < particleSystemArray.Length; ++i)
		{
			particleSystemArray[i].Clear(true);
		}
	}

	public static void ClearParticleSystem(ParticleSystem[] particleSystemArray)
	{
		if (particleSystemArray == null) return;
		for (int i = 0; i < particleSystemArray.Length; ++i)
		{
			particleSystemArray[i].Clear(true);
		}
	}

	public static void SetParticleScale(GameObject gameObj, float curScale,float changeScale, Action<float> setFunc=null)
	{
		// Equal factors change nothing, including the transform scale and the callback.
		if (curScale == changeScale) return;

		ParticleSystem[] particleSystemArray = gameObj.GetComponentsInChildren<ParticleSystem>();
		ParticleSystem ps=null;
		ParticleSystem.MainModule mm;
		float size = 0;
		float speed = 0;
		for (int i = 0; i < particleSystemArray.Length; ++i)
		{
			ps = particleSystemArray[i];
			mm= ps.main;
			// Start size 2 at curScale 0.5 gives a base of 4, and changeScale 2 then sets 8; start
			// speed is handled the same way, and curScale must be non-zero.
			size = mm.startSizeMultiplier / curScale;
			speed = mm.startSpeedMultiplier / curScale;
			mm.startSizeMultiplier = size * changeScale;
			mm.startSpeedMultiplier = speed * changeScale;
		}
		// Sets a uniform local scale on the root, replacing any non-uniform scale it had.
		gameObj.transform.localScale = Vector3.one * changeScale;
		if (setFunc != null)
		{
			setFunc(changeScale);
		}
	}

	public static void SetParticleSpeed(GameObject gameObj,float curSpeed, float changeSpeed,Action<float> setFunc = null)
	{
		if (curSpeed == changeSpeed) return;
		
		
		Animation anim = null;
		ParticleSystem ps = null;
		ParticleSystem.MainModule mm;
		float speed = 0;
		// Includes the root's own transform, so Animation and ParticleSystem components anywhere
		// in the hierarchy are retimed.
		Transform[] transArray = gameObj.GetComponentsInChildren<Transform>();
		for (int i = 0; i < transArray.Length; ++i)
		{
			anim = transArray[i].GetComponent<Animation>();
			// Only the state of the default clip is retimed, and anim.clip must be set because its
			// name is read.
			if (anim != null && anim.GetClip(anim.clip.name) != null)
			{
				speed = anim[anim.clip.name].speed / curSpeed;
				anim[anim.clip.name].speed = speed * changeSpeed;
			}

			ps = transArray[i].GetComponent<ParticleSystem>();
			if (ps != null)
			{
				mm = ps.main;
				// Simulation speed 3 at curSpeed 1.5 gives a base of 2, and changeSpeed 2 then
				// sets 4.
				speed = mm.simulationSpeed / curSpeed;
				mm.simulationSpeed = speed * changeSpeed;
			}
		}

		if (setFunc != null)
		{
			setFunc(changeSpeed);
		}
	}

	public static Color ConvertColor(float r, float g, float b, float a)
	{
		// Takes channels in the 0–255 range, so 255, 128, 0, 255 gives about 1, 0.502, 0, 1.
		return new Color(r / 255.0f, g / 255.0f, b / 255.0f, a / 255.0f);
	}
	
	private static Vector3 SetScreenTo3D (Camera camera, float x, float y, float z)
	{
		if (camera == null) return Vector3.zero;

		return camera.ScreenToWorldPoint (new Vector3 (x, y, z));
	}

	public static Rect GetBound3D (Camera camera, float z)
	{
		// The bottom-left and top-right screen corners at depth z give the visible world rectangle
		// at that distance.
		Vector3 min = SetScreenTo3D (camera, 0, 0, z);
		Vector3 max = SetScreenTo3D (camera, camera.pixelWidth, camera.pixelHeight, z);
		return new Rect (min.x, min.y, max.x - min.x, max.y - min.y);
	}

	public static Vector3 FullSizeSprite (Vector3 scale, SpriteRenderer render, Rect bound)
	{
		float x;
		float y;
		float z;
		// Each axis multiplies the current scale by target size over rendered size, so scale 1,
		// bound width 10 and sprite width 5 give x = 2; z is fixed at 1.
		x = scale.x * (bound.size.x / render.bounds.size.x);
		y = scale.y * (bound.size.y / render.bounds.size.y);
		z = 1.0f;
		return new Vector3 (x, y, z);
	}
	
	public static Texture2D MergeTextures(Texture2D inMainTexture, Texture2D inSubTexture, int inSubTextureStartPosX, int inSubTextureStartPosY)
	{

		// The result has the main texture's size, so any part of the sub texture that lies beyond
		// it is dropped.
		Texture2D newMergeTexture = new Texture2D(inMainTexture.width, inMainTexture.height);
		int targetX = 0;
		int targetY = 0;
		Color mainTextureColor = Color.white;
		Color subTextureColor = Color.white;
		for (int x = 0; x < newMergeTexture.width; ++x)
		{
			targetY = 0;
			for (int y = 0; y < newMergeTexture.height; ++y)
			{
				mainTextureColor = inMainTexture.GetPixel(x, y);
				subTextureColor = Color.white;
				subTextureColor.a = 0.0f;
				// targetX and targetY count steps past the start offset, so sub pixel (0,0) lands
				// at (startX, startY); outside the overlap the sub color stays fully transparent
				// and the main pixel is kept.
				if (x >= inSubTextureStartPosX && y >= inSubTextureStartPosY && targetX < inSubTexture.width && targetY < inSubTexture.height)
				{
					subTextureColor = inSubTexture.GetPixel(targetX, targetY);
				}

				// Blends by sub alpha: alpha 0.25 gives 75% of the main color plus 25% of the sub
				// color.
				Color mixColor = Color.Lerp(mainTextureColor, subTextureColor, (subTextureColor.a / 1.0f));
				newMergeTexture.SetPixel(x, y, mixColor);

				if (y >= inSubTextureStartPosY)
				{
					targetY++;
				}
			}

			if (x >= inSubTextureStartPosX)
			{
				targetX++;
			}
		}

		newMergeTexture.Apply();
		return newMergeTexture;
	}


	public static Texture2D ScaleTexture(Texture2D inTexture, int inTargetWidth, int inTargetHeight)
	{
		// The texture is created with mipmaps; only level 0 is written here, and Apply rebuilds
		// the other levels from it.
		Texture2D newTex = new Texture2D(inTargetWidth, inTargetHeight, inTexture.format, true);
		Color[] colors = newTex.GetPixels(0);

		float incX = 1.0f / inTargetWidth;
		float incY = 1.0f / inTargetHeight;
		for (int i = 0; i < colors.Length; ++i)
		{
			// Index i maps to column i % width and row i / width as normalized coordinates; for a
			// 4×4 target, i = 6 samples (0.5, 0.25).
			colors[i] = inTexture.GetPixelBilinear(incX * ((float)i % inTargetWidth), incY * Mathf.Floor(i / inTargetWidth));
		}

		newTex.SetPixels(colors, 0);
		newTex.Apply();
		return newTex;
	}

	public static void SaveTextureToFile(string inSavePath, Texture2D inTexture)
	{
		if (inTexture == null) return;
		if (string.IsNullOrEmpty(inSavePath)) return;

		byte[] savePng = inTexture.EncodeToPNG(); // 해당 텍스쳐 파일을 encode.
		// Overwrites any file that already exists at the path.
		System.IO.File.WriteAllBytes(inSavePath, savePng);
	}

	public static Boolean GetScreenShotToTexture(ref Texture2D inTexture)
	{
		if (inTexture == null) return false;

		// Copies a screen-sized rectangle from the active render target into the texture's origin,
		// so the texture must be at least screen-sized.
		inTexture.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
		inTexture.Apply();
		return true;
	}

	/// <summary>
	/// Searches depth-first: each child is checked, then its whole subtree, before the next
	/// sibling, so a deeper match under an earlier child wins over a later direct child.
	/// </summary>
	public static Transform FIndChildTransformFromParent(Transform parent, string name)
	{
		if (parent == null) return null;
		if (string.IsNullOrEmpty(name)) return null;

		int childCount = parent.childCount;
		Transform child = null;
		Transform result = null;
		for (int i = 0; i < childCount; ++i)
		{
			child = parent.GetChild(i);
			if (child.name == name)
			{
				return child;
			}

			result = FIndChildTransformFromParent(child, name);
			if (result != null)
			{
				return result;
			}
		}

		return null;
	}

	public static bool GetScreenToWorldPosition(Camera camera, Vector3 inputPosition, string layerName, ref Vector3 outPos)
	{
		Ray ray = camera.ScreenPointToRay(inputPosition);
		RaycastHit hit;
		// Counts only colliders on the named layer within the camera's far clip distance; on a
		// miss, outPos keeps its old value.
		if (Physics.Raycast(ray, out hit, camera.farClipPlane, 1 << LayerMask.NameToLayer(layerName)))
		{
			outPos = hit.point;
			return true;
		}

		return false;
	}

	public static bool IsScreenToTouch(Camera camera, Vector3 inputPosition, string layerName)
	{
		Ray ray = camera.ScreenPointToRay(inputPosition);
		RaycastHit hit;
		if (Physics.Raycast(ray, out hit, camera.farClipPlane, 1 << LayerMask.NameToLayer(layerName)))
		{
			return true;
		}

		return false;
	}
	
	public static bool GetRaycastPosition(Vector3 targetPosition, Vector3 direction, float maxDistance, string layerName, ref Vector3 outPos)
	{
		RaycastHit hit;
		// Unlike the camera helpers, the caller gives the ray origin and distance, and outPos is
		// left unchanged on a miss.
		if (Physics.Raycast(targetPosition, direction, out hit, maxDistance, 1 << LayerMask.NameToLayer(layerName)))
		{
			outPos = hit.point;
			return true;
		}

		return false;
	}
}
