/*
 * Keeps an object's models in two slots, each pairing a list of resource paths with a list of
 * ModelObject instances built from them, and one slot is active at a time through modelType.
 * Subclasses add paths in their constructors. CreateModel then loads every path of both slots,
 * creating each model with the root GameObject made by CreateRootObject, and hides models outside
 * the active slot. SetModelType swaps which slot's models are visible. The animation methods drive
 * the active slot's models, and playMotionId records the last motion per tracker so a repeat
 * request is skipped. CreateTrackerNum must run before any animation call, and OnDestroy drops the
 * lists and destroys the root object.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CBaseObject {
    // モデルステータス
    public const int MODEL_SLOT_RACE = 0;
    public const int MODEL_SLOT_EVENT = 1;
    /// <summary>
    /// Sizes both per-slot arrays and bounds every slot loop, so the valid slots are 0 and 1.
    /// </summary>
    public const int MODEL_SLOT_MAX = 2;
    // プライベート変数
    private int modelType = 0;
    /// <summary>
    /// Holds the last motion index started on each tracker, with -1 meaning none. It stays null
    /// until CreateTrackerNum allocates it.
    /// </summary>
    private int[] playMotionId = null;
    private GameObject myObject = null;
    /// <summary>
    /// GetMySelf returns this as a CBaseObject reference. Because CreateModel and OnDestroy are not
    /// virtual, subclasses call through it to reach the base versions that their own same-named
    /// methods hide.
    /// </summary>
    private CBaseObject mySelf = null;
    private List<string>[] resPathList = new List<string>[MODEL_SLOT_MAX];
    /// <summary>
    /// Models are added only for paths that load, so after a failed load a model's index can be
    /// lower than its path's index in resPathList.
    /// </summary>
    private List<ModelObject>[] modelList = new List<ModelObject>[MODEL_SLOT_MAX];


    /// <summary>
    /// Gives each slot an empty path list and an empty model list. mySelf is still null at this
    /// point, so it is always set to this.
    /// </summary>
    public CBaseObject() {
        if (mySelf == null) mySelf = this;
        for (int i = 0; i < MODEL_SLOT_MAX; ++i) {
            if (resPathList[i] == null) {
                resPathList[i] = new List<string>();
                if (resPathList[i] == null) continue;
            }
            resPathList[i].Clear();

            if (modelList[i] == null) {
                modelList[i] = new List<ModelObject>();
                if (modelList[i] == null) continue;
            }
            modelList[i].Clear();
        }
    }

    public void Update() {
    }

    protected List<string> GetResourcePathList() {
        return resPathList[modelType];
    }

    protected List<string> GetResourcePathList(int type) {
        return resPathList[type];
    }

    /// <summary>
    /// Returns null when the active slot has no paths or index is at or past Count. For example,
    /// with 2 paths, index 2 gives null.
    /// </summary>
    protected string GetResoucePath(int index) {
        if (resPathList[modelType].Count == 0 ||
           resPathList[modelType].Count <= index) {
            return null;
           }
        return resPathList[modelType][index];
    }

    protected string GetResoucePath(int type, int index) {
        if (resPathList[type].Count == 0 ||
           resPathList[type].Count <= index) {
            return null;
           }
        return resPathList[type][index];
    }

    /// <summary>
    /// Adds to the active slot. Paths added after CreateModel has run are not loaded until
    /// CreateModel runs again.
    /// </summary>
    protected void AddResourcePath(string path) {
        resPathList[modelType].Add(path);
    }

    protected void AddResourcePath(int slot, string path) {
        // If Assertion.Assert returns, the Add still runs, and an out-of-range slot then fails at
        // the array index.
        if (slot < 0 || MODEL_SLOT_MAX <= slot) Assertion.Assert(false);
        resPathList[slot].Add(path);
    }

    protected void InsertResourcePath(int slot, string path, int index) {
        // The List.Insert rules apply: index may be 0 through Count inclusive.
        resPathList[slot].Insert(index, path);
    }

    protected void InsertResourcePath(string path, int index) {
        InsertResourcePath(modelType, path, index);
    }

    protected void ClearResourcePath() {
        resPathList[modelType].Clear();
    }

    /// <summary>
    /// Returns the live array, so callers see and can change the lists themselves.
    /// </summary>
    public List<ModelObject>[] GetModelLists() {
        return modelList;
    }

    /// <summary>
    /// An out-of-range index throws inside the try, which is reported through
    /// Assertion.AssertMessage, and the method returns null.
    /// </summary>
    public List<ModelObject> GetModelList(int index) {
        try {
            return modelList[index];
        } catch (Exception e) {
            Assertion.AssertMessage(false, "BaseObject.cs GetModelList e:" + e.Message);
        }
        return null;
    }

    /// <summary>
    /// Returns null for an index at or past the active slot's Count. Other failures, such as a
    /// negative index or a list nulled by Delete, are caught, reported, and also give null.
    /// </summary>
    public ModelObject GetModelObject(int nPartIndex) {
        try {
            if (modelList[modelType].Count <= nPartIndex) return null;
            return modelList[modelType][nPartIndex];
        } catch (Exception e) {
            Assertion.AssertMessage(false, "BaseObject.cs GetModelObject e:" + e.Message);
        }
        return null;
    }

    public ModelObject GetModelObject(int slot, int nPartIndex) {
        try {
            if (modelList[slot].Count <= nPartIndex) return null;
            return modelList[slot][nPartIndex];
        } catch (Exception e) {
            Assertion.AssertMessage(false, "BaseObject.cs GetModelObject e:" + e.Message);
        }
        return null;
    }

    /// <summary>
    /// ToArray returns a new array, so changing the result does not alter the slot's list.
    /// </summary>
    public ModelObject[] GetModelObjectArray() {
        try {
            return modelList[modelType].ToArray();
        } catch (Exception e) {
            Assertion.AssertMessage(false, "BaseObject.cs GetModelObjectArray e:" + e.Message);
        }
        return null;
    }

    public ModelObject[] GetModelObjectArray(int slot) {
        try {
            return modelList[slot].ToArray();
        } catch (Exception e) {
            Assertion.AssertMessage(false, "BaseObject.cs GetModelObjectArray e:" + e.Message);
        }
        return null;
    }

    public ModelObject[] GetModelObjects(out int nCount) {
        // nCount is assigned before the try so the out parameter is set even when the method fails
        // and returns null.
        nCount = 0;

        try {
            nCount = modelList[modelType].Count;
            return modelList[modelType].ToArray();
        } catch (Exception e) {
            Assertion.AssertMessage(false, "BaseObject.cs GetModelObjects e:" + e.Message);
        }
        return null;
    }

    /// <summary>
    /// Counts only the active slot and returns 0 if that slot's list cannot be read.
    /// </summary>
    public int GetModelListCount() {
        try {
            return modelList[modelType].Count;
        } catch (Exception e) {
            Assertion.AssertMessage(false, "BaseObject.cs GetModelListCount e:" + e.Message);
        }

        return 0;
    }

    public int GetModelListCount(int type) {
        try {
            // If the assertion returns, an out-of-range type still reaches the indexer, and the
            // exception is caught and gives 0.
            if (type < 0 || modelList.Length <= type) Assertion.Assert(false);

            return modelList[type].Count;
        } catch (Exception e) {
            Assertion.AssertMessage(false, "BaseObject.cs GetModelListCount e:" + e.Message);
        }

        return 0;
    }

    public void StopAnimation() {
        // Affects the active slot only. The models of the other slot are left as they are.
        for (int i = 0; i < GetModelListCount(); ++i) {
            ModelObject model = GetModelObject(i);
            if (model == null) continue;

            model.StopModelAnimation();
            model.SetLooping(false);
        }
    }

    /// <summary>
    /// Order matters here. Motion ids are cleared so the next PlayAnimation is not skipped as a
    /// repeat. The old slot is stopped and hidden while modelType still points at it, because
    /// GetModelObject reads modelType. Only then is the new slot shown. Passing the current type
    /// hides and then re-shows the same models.
    /// </summary>
    public void SetModelType(int type) {
        if (type < 0 || MODEL_SLOT_MAX <= type) Assertion.Assert(false);
        ModelObject model;

        ClearPlayMotionId();
        StopAnimation();

        for (int i = 0; i < GetModelListCount(); ++i) {
            model = GetModelObject(i);
            if (model == null) continue;

            model.SetLooping(false);
            model.SetVisible(false);
        }

        modelType = type;

        for (int i = 0; i < GetModelListCount(); ++i) {
            model = GetModelObject(i);
            if (model == null) continue;

            model.SetVisible(true);
        }
    }

    public int GetModelType() {
        return modelType;
    }

    public CBaseObject GetMySelf() {
        return mySelf;
    }

    public GameObject GetMyObject() {
        return myObject;
    }

    /// <summary>
    /// Only the first call creates the root. Later calls, including their parent argument, are
    /// ignored.
    /// </summary>
    public void CreateRootObject(string name, GameObject parent) {
        if (myObject == null) {
            myObject = new GameObject(name);
            // Clearing the parent first means a null parent leaves the new object at the scene
            // root.
            myObject.transform.parent = null;
            SetParent(parent);
        }
    }

    /// <summary>
    /// Does nothing unless both objects and their transforms exist. Assigning transform.parent this
    /// way keeps the object's world position.
    /// </summary>
    public void SetParent(GameObject parent) {
        if (parent != null &&
            parent.transform != null &&
            myObject != null &&
            myObject.transform != null) {
            myObject.transform.parent = parent.transform;
        }
    }

    // テクスチャを貼り付ける
    public void BindTexture(ModelObject model, string textureName, int materialNo) {
        // Loads the texture through ResourceLoader and sets it on material materialNo of the
        // model. An empty name, a failed load or a null model all end in Assertion.Assert(false)
        // with nothing bound.
        Texture wrkTex = null;

        // 画像が存在するかチェック
        if (!string.IsNullOrEmpty(textureName)) {
            wrkTex = (Texture)ResourceLoader.Load(textureName);
        }

        // テクスチャが作成できていたら貼り付ける
        if (wrkTex != null && model != null) {
            // モデルにテクスチャをバインドする
            model.SetMainTexture(materialNo, wrkTex);
        } else {
            Assertion.Assert(false);
        }
    }

    // テクスチャを貼り付ける
    public void BindTexture(ModelObject model, string imageName, string paletteName, int materialNo) {
        // Decodes the image TGA and a second TGA used only for its ColorTable, then builds the
        // texture from the image indexed through that table.
        TGAImage wrkImage = null;
        TGAImage wrkPalette = null;

        // 画像が存在するかチェック
        if (!string.IsNullOrEmpty(imageName)) {
            // 画像を展開する(引数2:trueでカスタムメッシュで使用する)
            wrkImage = new TGAImage();
            if (wrkImage != null) wrkImage.Initialize(imageName, false);      // カスタムメッシュではないのでfalse
        }
        // パレットが存在するかチェック
        if (!string.IsNullOrEmpty(paletteName)) {
            // パレットを展開する(引数2:trueでカスタムメッシュで使用する)
            wrkPalette = new TGAImage();
            if (wrkPalette != null) wrkPalette.Initialize(paletteName, false);   // カスタムメッシュではないのでfalse
        }

        // テクスチャが作成できていたら貼り付ける
        if (wrkImage != null && wrkPalette != null && model != null) {
            // 実体の状態のテクスチャを作成
            Texture wrkTex = wrkImage.CreateTexture(wrkPalette.ColorTable);

            // モデルにテクスチャをバインドする
            model.SetMainTexture(materialNo, wrkTex);
        } else {
            Assertion.Assert(false);
        }
    }

    // テクスチャを貼り付ける
    public void BindTextureWithAlpha(ModelObject model, string imageName, string paletteName, int materialNo) {
        // Same flow as the palette overload of BindTexture, but the texture is built with
        // CreateTextureWithAlpha.
        TGAImage wrkImage = null;
        TGAImage wrkPalette = null;

        // 画像が存在するかチェック
        if (!string.IsNullOrEmpty(imageName)) {
            // 画像を展開する(引数2:trueでカスタムメッシュで使用する)
            wrkImage = new TGAImage();
            if (wrkImage != null) wrkImage.Initialize(imageName, false);      // カスタムメッシュではないのでfalse
        }
        // パレットが存在するかチェック
        if (!string.IsNullOrEmpty(paletteName)) {
            // パレットを展開する(引数2:trueでカスタムメッシュで使用する)
            wrkPalette = new TGAImage();
            if (wrkPalette != null) wrkPalette.Initialize(paletteName, false);   // カスタムメッシュではないのでfalse
        }

        // テクスチャが作成できていたら貼り付ける
        if (wrkImage != null && wrkPalette != null && model != null) {
            // 実体の状態のテクスチャを作成
            Texture wrkTex = wrkImage.CreateTextureWithAlpha(wrkPalette.ColorTable);

            // モデルにテクスチャをバインドする
            model.SetMainTexture(materialNo, wrkTex);
        } else {
            Assertion.Assert(false);
        }
    }

    /// <summary>
    /// Takes the colour table directly instead of decoding a palette TGA.
    /// </summary>
    public void BindTextureWithAlpha(ModelObject model, string imageName, Color[] table, int materialNo) {
        TGAImage wrkImage = null;

        // 画像が存在するかチェック
        if (!string.IsNullOrEmpty(imageName)) {
            // 画像を展開する(引数2:trueでカスタムメッシュで使用する)
            wrkImage = new TGAImage();
            if (wrkImage != null) wrkImage.Initialize(imageName, false);      // カスタムメッシュではないのでfalse
        }

        // テクスチャが作成できていたら貼り付ける
        if (wrkImage != null && model != null) {
            // 実体の状態のテクスチャを作成
            Texture wrkTex = wrkImage.CreateTextureWithAlpha(table);

            // モデルにテクスチャをバインドする
            model.SetMainTexture(materialNo, wrkTex);
        } else {
            Assertion.Assert(false);
        }
    }

    /// <summary>
    /// Despite the name, it builds the texture with CreateTextureWithAlpha, exactly as the Color[]
    /// overload of BindTextureWithAlpha does.
    /// </summary>
    public void BindTexture(ModelObject model, string texturePath, Color[] table, int materialNo) {
        TGAImage wrkImage = null;

        // 画像が存在するかチェック
        if (!string.IsNullOrEmpty(texturePath)) {
            // 画像を展開する(引数2:trueでカスタムメッシュで使用する)
            wrkImage = new TGAImage();
            if (wrkImage != null) wrkImage.Initialize(texturePath, false);      // カスタムメッシュではないのでfalse
        }

        // テクスチャが作成できていたら貼り付ける
        if (wrkImage != null && model != null) {
            // 実体の状態のテクスチャを作成
            Texture wrkTex = wrkImage.CreateTextureWithAlpha(table);

            // モデルにテクスチャをバインドする
            model.SetMainTexture(materialNo, wrkTex);
        } else {
            Assertion.Assert(false);
        }
    }

    public void OnDestroy() {
        // Delete runs first and nulls the model lists. After this, the index-based getters fail
        // inside their try blocks and return null or 0.
        Delete();
        if (playMotionId != null) {
            playMotionId = null;
        }

        if (mySelf != null) {
            mySelf = null;
        }

        if (myObject != null) {
            GameObject.DestroyObject(myObject);
            myObject = null;
        }
    }

    // モデル読み込み
    public bool LoadModel() {
        // Loads nothing and always reports success. The actual loading happens in CreateModel.
        return true;
    }

    // モデル作成
    public bool CreateModel() {
        try {
        if (modelList == null) {
            Assertion.AssertMessage(false, "BaseObject.cs CreateModel modelList = null Error!!");
            return false;
        }

        UnityEngine.Object temp = null;
        ModelObject model = null;

        // Loads both slots whatever the active slot is. For example, with modelType 0 and one path
        // per slot, the slot-0 model stays as created and the slot-1 model is hidden.
        for (int type = 0; type < MODEL_SLOT_MAX; ++type) {
            for (int i = 0; i < resPathList[type].Count; ++i) {
                temp = ResourceLoader.Load(resPathList[type][i]);
                // A failed load is logged and skipped, so no model is added for that path.
                if (temp == null) {
                    Debug.LogError("ResourceLoader.Load(" + resPathList[type][i] + ") Failed!!");
                    continue;
                }
                model = ModelObject.CreateObject(temp, myObject);

                if (model == null ||
                    modelList.Length <= type ||
                    modelList[type] == null) {
                    Debug.LogError("CreateObject() null Error!!");
                    continue;
                }

                // モデル表示フラグを設定.
                {
                    if (modelType != type) model.SetVisible(false);
                }

                modelList[type].Add(model);
            }
        }
        } catch (Exception e) {
            Assertion.AssertMessage(false, "BaseObject.cs CreateModel e:" + e.Message);
        }
        return true;
    }

    /// <summary>
    /// Only drops references: the lists are set to null and no ModelObject method is called.
    /// </summary>
    public void Delete() {
        for (int type = 0; type < MODEL_SLOT_MAX; ++type) {
            if (modelList[type] != null) {
                for (int i = 0; i < modelList[type].Count; i++) {
                    if (modelList[type][i] != null) {
                        modelList[type][i] = null;
                    }
                }

                modelList[type] = null;
            }
        }
    }

    /// <summary>
    /// Nulls the entry at this index in both slots but keeps each list's length, so later indexes
    /// still line up and GetModelObject returns null at this one.
    /// </summary>
    public void Delete(int iObjectIndex) {
        for (int type = 0; type < MODEL_SLOT_MAX; ++type) {
            if (modelList[type] != null && iObjectIndex < modelList[type].Count) {
                if (modelList[type][iObjectIndex] != null) {
                    modelList[type][iObjectIndex] = null;
                }
            }
        }
    }

    // モデルの位置、向き
    public void SetPosAndRot(Vector3 vPos, Quaternion rRot) {
        if (myObject != null) {
            myObject.transform.position = vPos;
            myObject.transform.rotation = rRot;
        }
    }

    public void SetPosAndRot(byte nObjectIndex, Vector4 vPos, Quaternion rRot) {
        try {
            // A byte cannot be negative, so only the upper bound can actually fail here.
            if (nObjectIndex < 0 || GetModelListCount() <= nObjectIndex) {
                Debug.LogError("BaseObject : SetPosAndRot : nObjectIndex(" + nObjectIndex + ") Error!!");
                return;
            }

            if (GetModelObject(nObjectIndex) != null) {
				GetModelObject(nObjectIndex).SetObjectPosAndRotationize(vPos, rRot);

            }
        } catch (Exception e) {
            Assertion.AssertMessage(false, "BaseObject.cs SetPosAndRot e:" + e.Message);
        }
    }

    /// <summary>
    /// A request fails in these cases: the part index is past the active slot's count, iMotionIndex
    /// is over 1000, or the table entry's iMotionIndex already matches this tracker's last one.
    /// Otherwise the clip name gets " 001" appended; for example, "run" becomes "run 001". The clip
    /// is set on the tracker and recorded in playMotionId. An empty name or a null model returns
    /// false without recording. If CreateTrackerNum has not run, or nTracker is out of range, the
    /// exception is caught and the result is false.
    /// </summary>
    public bool PlayAnimation(MOTION_TABLE[] pstMotionTable, int iMotionIndex, byte nTracker, int nPartObjectIndex, bool bLoop) {
        try {
            if (GetModelListCount() <= nPartObjectIndex) return false;
            if (1000 < iMotionIndex) return false;

            if (pstMotionTable[iMotionIndex].iMotionIndex == playMotionId[nTracker]) return false;
            string wkMotionName = pstMotionTable[iMotionIndex].szMotionName;


            if (!string.IsNullOrEmpty(wkMotionName)) {
                wkMotionName = string.Empty + wkMotionName + " 001";


                ModelObject model = modelList[modelType][nPartObjectIndex];

                if (model != null) {
                    model.SetCurAnim(wkMotionName, nTracker);
                    model.SetLooping(bLoop);
                    playMotionId[nTracker] = pstMotionTable[iMotionIndex].iMotionIndex;
                    return true;
                }
            }
        } catch (Exception e) {
            Assertion.AssertMessage(false, "BaseObject.cs PlayAnimation e:" + e.Message);
        }

        return false;
    }

    /// <summary>
    /// Same checks and bookkeeping as PlayAnimation, but it starts the clip through
    /// SetCurAnimInterpolation.
    /// </summary>
    public bool PlayBlendAnimation(MOTION_TABLE[] pstMotionTable, int iMotionIndex, byte nTracker, int nPartObjectIndex, bool bLoop) {
        try {
            if (modelList[modelType].Count <= nPartObjectIndex) return false;
            if (1000 < iMotionIndex) return false;

            if (pstMotionTable[iMotionIndex].iMotionIndex == playMotionId[nTracker]) return false;
            string wkMotionName = pstMotionTable[iMotionIndex].szMotionName;


            if (!string.IsNullOrEmpty(wkMotionName)) {
                wkMotionName = string.Empty + wkMotionName + " 001";

                ModelObject model = modelList[modelType][nPartObjectIndex];

                if (model != null) {
                    model.SetCurAnimInterpolation(wkMotionName, nTracker);
                    model.SetLooping(bLoop);
                    playMotionId[nTracker] = pstMotionTable[iMotionIndex].iMotionIndex;
                    return true;
                }
            }
        } catch (Exception e) {
            Assertion.AssertMessage(false, "BaseObject.cs PlayBlendAnimation e:" + e.Message);
        }

        return false;
    }

    public void SetCurAniTime(int nPartObjectIndex, byte nTracker, float fAniTimePercent) {
        if (nPartObjectIndex < 0 || nPartObjectIndex > modelList[modelType].Count - 1) return;
        // Accepts only a fraction in (0, 1]. For example, 0 is ignored and 1.0 is applied.
        // playMotionId is not touched.
        if (fAniTimePercent <= 0f || fAniTimePercent > 1.0f) return;

        ModelObject model = GetModelObject(nPartObjectIndex);
        if (model != null) {
            model.SetCurAnimTime(fAniTimePercent, nTracker);
        }
    }

    /// <summary>
    /// Only the first call allocates. Later calls are ignored even if they pass a different count.
    /// </summary>
    public void CreateTrackerNum(int TrackerNum) {
        if (playMotionId == null) {
            playMotionId = new int[TrackerNum];

            for (int i = 0; i < playMotionId.Length; i++) {
                playMotionId[i] = -1;
            }
        }
    }

    /// <summary>
    /// Resetting to -1 lets the next PlayAnimation on every tracker proceed, since a table entry
    /// will not match -1 unless its iMotionIndex is -1.
    /// </summary>
    public void ClearPlayMotionId() {
        if (playMotionId != null) {
            for (int i = 0; i < playMotionId.Length; i++) {
                playMotionId[i] = -1;
            }
        }
    }
}
