/*
 * Loads flag, ball-shop and cheer sprites from resources into caches and reports completion
 * through one callback. Load stores the callback and starts the flag and ball loads, and each
 * finished sprite bumps its own counter. When the flag counter reaches the flag list size the
 * cheer load begins, so cheer work always follows the flags. A cheer image pairs a main sprite
 * with a flag-folder sub sprite, and the two are merged when the sub exists. Ball and cheer
 * completions both call CheckLoadComplete, which fires the callback only once all three counters
 * reach their list sizes.
 */
using UnityEngine;
using System.Text;
using System;
using System.Collections;
using System.Collections.Generic;

using UniRx;

/// <summary>
/// 스프라이트 리소스 매니저(싱글톤)
/// </summary>
public class cSpriteResourceManager : cSingleton<cSpriteResourceManager>
{
    // [변수]: 스프라이트 리소스 딕셔너리
    private Dictionary<string, Sprite> _spriteResourceDic;
    // [변수]: 응원 스프라이트 딕셔너리
    private Dictionary<int, Sprite> _cheerSpriteDic;
    // [변수]: 스트링 빌더
    private StringBuilder _stringBuilder;
    // [변수]: 로드 완료 콜백
    private Action _loadCompleteCallback;
    // [변수]: 플래그 로드 스프라이트 카운트
    private int _flagLoadSpriteCount;
    // [변수]: 볼 로드 스프라이트 카운트
    private int _ballLoadSpriteCount;
    // [변수]: 응원 로드 스프라이트 카운트
    private int _cheerLoadSpriteCount;


    // [상수]: 플래그 이미지 경로
    private const string FLAG_IMAGE_PATH = "Flag/";
    // [상수]: 볼 이미지 경로
    private const string BALL_IMAGE_PATH = "Ball/Images/";
    // [상수]: 응원 이미지 경로
    private const string CHEER_IMAGE_PATH = "Cheer/";


    /// <summary>
    /// 생성자
    /// </summary>
    public cSpriteResourceManager() { }


    /// <summary>
    /// 초기화
    /// </summary>
    public void Initialize()
    {
        // Shared for every resource path; each path is taken with ToString before the builder is
        // cleared for the next entry.
        if (_stringBuilder == null) { _stringBuilder = new StringBuilder(); }

        if (_spriteResourceDic == null) { _spriteResourceDic = new Dictionary<string, Sprite>(); }
        // Keyed by cheer image id, since a cheer entry may be a merged sprite with no resource
        // name of its own.
        if (_cheerSpriteDic == null) { _cheerSpriteDic = new Dictionary<int, Sprite>(); }
    }


    /// <summary>
    /// 로드
    /// </summary>
    /// <param name="inLoadCompleteCallback">로드 완료 콜백</param>
    public void Load(Action inLoadCompleteCallback)
    {
        // CheckLoadComplete invokes this callback and then clears it, so a second Load call
        // replaces a callback that has not yet fired.
        _loadCompleteCallback = inLoadCompleteCallback;

        LoadFlagSprite();
        // Ball loading does not wait for flags or cheers, and its completion alone cannot fire the
        // callback.
        LoadBallShopSprite();
    }
    /// <summary>
    /// 플래그 스프라이트 로드
    /// </summary>
    private void LoadFlagSprite()
    {
        // Without Initialize the dictionary is null and the flag chain stops here, so the cheer
        // load and the completion callback never start.
        if (_spriteResourceDic == null) { return; }


        // Reset per call so the count compares against the current FlagDataList size.
        _flagLoadSpriteCount = 0;


        string tmpResourceName = string.Empty;


        for(int i = 0; i < cExcelDataManager.FlagDataList.Count; i++)
        {
            tmpResourceName = cExcelDataManager.FlagDataList[i].flagResourceFile;

            _stringBuilder.Length = 0;
            _stringBuilder.Append(FLAG_IMAGE_PATH);
            _stringBuilder.Append(tmpResourceName);

            // Each entry gets its own coroutine. Its callback runs before the coroutine's first
            // yield and receives the cached sprite when the name is already stored.
            MainThreadDispatcher.StartCoroutine(LoadSpriteResourceCoroutine(tmpResourceName, _stringBuilder.ToString(), LoadFlagSpriteCallback));
        }
    }
    /// <summary>
    /// 플래그 스프라이트 로드 콜백
    /// </summary>
    /// <param name="inResourceName">리소스 명</param>
    /// <param name="inSprite">로드된 스프라이트</param>
    private void LoadFlagSpriteCallback(string inResourceName, Sprite inSprite)
    {
        // The first sprite stored under a name is kept. A duplicate name, or a null sprite from a
        // failed load, still counts toward completion below.
        if (_spriteResourceDic.ContainsKey(inResourceName) == false)
        {
            _spriteResourceDic.Add(inResourceName, inSprite);
        }


        _flagLoadSpriteCount++;

        // Example: with three flag entries, the third callback raises the count to 3, which meets
        // the list size and starts the cheer load.
        if (_flagLoadSpriteCount >= cExcelDataManager.FlagDataList.Count)
        {
            LoadCheerSprite();
        }
    }


    /// <summary>
    /// 볼 샵 스프라이트 로드
    /// </summary>
    private void LoadBallShopSprite()
    {
        if(_spriteResourceDic == null) { return; }


        _ballLoadSpriteCount = 0;


        string tmpResourceName = string.Empty;


        for (int i = 0; i < cExcelDataManager.BallDataList.Count; i++)
        {
            tmpResourceName = cExcelDataManager.BallDataList[i].shopResourceName;

            _stringBuilder.Length = 0;
            _stringBuilder.Append(BALL_IMAGE_PATH);
            _stringBuilder.Append(tmpResourceName);

            MainThreadDispatcher.StartCoroutine(LoadSpriteResourceCoroutine(tmpResourceName, _stringBuilder.ToString(), LoadBallSpriteCallback));
        }
    }
    /// <summary>
    /// 볼 스프라이트 로드 콜백
    /// </summary>
    /// <param name="inResourceName">리소스 명</param>
    /// <param name="inSprite">로드된 스프라이트</param>
    private void LoadBallSpriteCallback(string inResourceName, Sprite inSprite)
    {
        // Ball sprites share the name-keyed dictionary with flags, so a ball name equal to a flag
        // name keeps whichever sprite was stored first.
        if (_spriteResourceDic.ContainsKey(inResourceName) == false)
        {
            _spriteResourceDic.Add(inResourceName, inSprite);
        }


        _ballLoadSpriteCount++;

        // Reaching the ball total only triggers a check. If cheers are still pending,
        // CheckLoadComplete does nothing and the last cheer callback fires the completion instead.
        if (_ballLoadSpriteCount >= cExcelDataManager.BallDataList.Count)
        {
            CheckLoadComplete();
        }
    }



    /// <summary>
    /// 응원 스프라이트 로드
    /// </summary>
    private void LoadCheerSprite()
    {
        if (_spriteResourceDic == null) { return; }


        _cheerLoadSpriteCount = 0;


        string tmpResourceName = string.Empty;

        Sprite mainSprite = null;
        Sprite subSprite = null;

        for (int i = 0; i < cExcelDataManager.CheerImageDataList.Count; i++)
        {
            tmpResourceName = cExcelDataManager.CheerImageDataList[i].mainResource;

            _stringBuilder.Length = 0;
            _stringBuilder.Append(CHEER_IMAGE_PATH);
            _stringBuilder.Append(tmpResourceName);

            // Loaded synchronously and added to the name-keyed cache, so GetSprite can also return
            // cheer main images.
            mainSprite = LoadSpriteResource(tmpResourceName, _stringBuilder.ToString(), true);


            tmpResourceName = cExcelDataManager.CheerImageDataList[i].subResource;

            _stringBuilder.Length = 0;
            // The sub image is read from the flag folder. A name already cached by the flag load
            // is therefore served from the dictionary without another load.
            _stringBuilder.Append(FLAG_IMAGE_PATH);
            _stringBuilder.Append(tmpResourceName);
            
            subSprite = LoadSpriteResource(tmpResourceName, _stringBuilder.ToString(), true);


            // With a sub sprite, the pair is merged in a coroutine. Otherwise the main sprite,
            // possibly null, is reported directly so the cheer counter still advances.
            if (subSprite != null)
            {
                MainThreadDispatcher.StartCoroutine(MergeTextureCoroutine(cExcelDataManager.CheerImageDataList[i].id, mainSprite, subSprite, LoadCheerSpriteCallback));
            }
            else
            {
                LoadCheerSpriteCallback(cExcelDataManager.CheerImageDataList[i].id, mainSprite);
            }
        }
    }
    // [코루틴]: 텍스쳐 합치기
    private IEnumerator MergeTextureCoroutine(int inImageDataID, Sprite inMainSprite, Sprite inSubSprite, Action<int, Sprite> inCallback)
    {
        Texture2D mergeTexture = null;
        Sprite mergeSprite = null;

        if (inSubSprite != null)
        {
            mergeTexture = cUnityUtil.MergeTextures(inMainSprite.texture, inSubSprite.texture, 99, 106);


            // The merged texture becomes a new sprite spanning its full width and height, with a
            // centered pivot.
            mergeSprite = Sprite.Create(mergeTexture, new Rect(0.0f, 0.0f, mergeTexture.width, mergeTexture.height), new Vector2(0.5f, 0.5f));
        }
        else
        {
            mergeSprite = inMainSprite;
        }
        
        // The callback runs before the yield, so the cheer is counted during the coroutine's first
        // step.
        if (inCallback != null) { inCallback(inImageDataID, mergeSprite); }


        yield return null;
    }
    /// <summary>
    /// 응원 스프라이트 로드 콜백
    /// </summary>
    /// <param name="inCheerImageDataID">응원 이미지 데이터 아이디</param>
    /// <param name="inSprite">로드된 스프라이트</param>
    private void LoadCheerSpriteCallback(int inCheerImageDataID, Sprite inSprite)
    {
        // Keyed by cheer id. A repeated id keeps the first sprite but is still counted, so the
        // count tracks list entries rather than distinct ids.
        if (_cheerSpriteDic.ContainsKey(inCheerImageDataID) == false)
        {
            _cheerSpriteDic.Add(inCheerImageDataID, inSprite);
        }


        _cheerLoadSpriteCount++;

        if (_cheerLoadSpriteCount >= cExcelDataManager.CheerImageDataList.Count)
        {
            CheckLoadComplete();
        }
    }


    /// <summary>
    /// 로드 완료 체크
    /// </summary>
    private void CheckLoadComplete()
    {
        // Example: with 2 flags, 4 balls and 3 cheers, the callback fires only once the counters
        // are at least 2, 4 and 3.
        if(_flagLoadSpriteCount >= cExcelDataManager.FlagDataList.Count)
        {
            if(_ballLoadSpriteCount >= cExcelDataManager.BallDataList.Count)
            {
                if(_cheerLoadSpriteCount >= cExcelDataManager.CheerImageDataList.Count)
                {
                    if (_loadCompleteCallback != null) { _loadCompleteCallback(); }
                    // Cleared after the call so a later completion check cannot fire it a second
                    // time.
                    _loadCompleteCallback = null;
                }
            }
        }
    }


    /// <summary>
    /// 스프라이트 리소스 로드
    /// </summary>
    /// <param name="inResourceName">리소스 이름</param>
    /// <param name="inPath">경로</param>
    /// <param name="inIsAddDic">딕셔너리에 등록 여부</param>
    private Sprite LoadSpriteResource(string inResourceName, string inPath, bool inIsAddDic = true)
    {
        // The lookup uses only the resource name, so a cache hit returns the stored sprite even
        // when inPath differs.
        if (_spriteResourceDic.ContainsKey(inResourceName) == true)
        {
            return _spriteResourceDic[inResourceName];
        }


        Sprite sprite = cResourceManager.LoadResource<Sprite>(inPath);

        // A failed load returns null and is not cached, so the next call tries the resource again.
        if(sprite == null)
        {
            return null;
        }


        if (inIsAddDic == true)
        {
            _spriteResourceDic.Add(inResourceName, sprite);
        }

        
        return sprite;
    }
    /// <summary>
    /// 스프라이트 리소스 로드 코루틴
    /// </summary>
    /// <param name="inResourceName">리소스 이름</param>
    /// <param name="inPath">경로</param>
    /// <param name="inCallback">로드 콜백</param>
    private IEnumerator LoadSpriteResourceCoroutine(string inResourceName, string inPath, Action<string, Sprite> inCallback)
    {
        // A cache hit skips the load and reports the stored sprite. A miss loads without caching
        // and leaves storage to the callback.
        if (_spriteResourceDic.ContainsKey(inResourceName) == true)
        {
            if (inCallback != null) { inCallback(inResourceName, _spriteResourceDic[inResourceName]); }
            yield break;
        }


        Sprite sprite = cResourceManager.LoadResource<Sprite>(inPath);


        if (inCallback != null) { inCallback(inResourceName, sprite); }


        yield return null;
    }



    /// <summary>
    /// 리소스 이름으로 스프라이드 얻기
    /// </summary>
    /// <param name="inResourceName">리소스 이름</param>
    public Sprite GetSprite(string inResourceName)
    {
        // Returns null before Initialize or after Destroy. Otherwise TryGetValue leaves null for a
        // name that is not cached.
        if (_spriteResourceDic == null) { return null; }


        Sprite sprite = null;

        _spriteResourceDic.TryGetValue(inResourceName, out sprite);



        return sprite;
    }
    /// <summary>
    /// 응원 인덱스로 응원 스프라이트 얻기
    /// </summary>
    /// <param name="inCheerImageDataID">응원 이미지 데이터 아이디</param>
    public Sprite GetCheerSprite(int inCheerImageDataID)
    {
        if (_cheerSpriteDic == null) { return null; }


        Sprite sprite = null;

        _cheerSpriteDic.TryGetValue(inCheerImageDataID, out sprite);



        return sprite;
    }


    /// <summary>
    /// 파괴
    /// </summary>
    public void Destroy()
    {
        // After clearing, both Get methods return null until Initialize runs again.
        if (_spriteResourceDic != null)
        {
            _spriteResourceDic.Clear();
            _spriteResourceDic = null;
        }
        if (_cheerSpriteDic != null)
        {
            _cheerSpriteDic.Clear();
            _cheerSpriteDic = null;
        }

        _stringBuilder = null;
    }
}
