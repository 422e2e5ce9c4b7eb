/*
 * Represents one gate stall made of two door models. The MeshRenderer of each door is cached after
 * loading, so Update can swing the doors by setting mirrored local Euler angles.
 */
using UnityEngine;


public class CGate : CBaseObject {
    // モデルステータス
    public const int PARTS_R    = 0;
    public const int PARTS_L    = 1;
    public const int PARTS_MAX  = 2;
    MeshRenderer[] mesh = new MeshRenderer[PARTS_MAX];

    public CGate(GameObject rootObject, string raceTrackerName) {
        CreateRootObject("Gate", rootObject);

        // door_l is added first, so if both doors load it becomes model 0. Update treats index 0
        // as PARTS_R and negates its y angle.
        AddResourcePath("Stage_" + raceTrackerName + "/gate/" + raceTrackerName + "_door_l");
        AddResourcePath("Stage_" + raceTrackerName + "/gate/" + raceTrackerName + "_door_r");
    }

    public void OnDestroy() {
        for (int i = 0; i < mesh.Length; ++i) {
            mesh[i] = null;
        }
        mesh = null;

        base.OnDestroy();
    }

    // モデル作成.
    public void CreateModel() {
        // GetMySelf reaches the base CreateModel. Calling CreateModel directly here would call
        // this method again.
        GetMySelf().CreateModel();

        for (int i = 0; i < PARTS_MAX; ++i) {
            if (GetModelObject(i) == null) continue;

            mesh[i] = GetModelObject(i).GetComponentInChildren<MeshRenderer>();
        }
    }

    public void Update(int number, Vector3 eulerAngle) {

        for (int i = 0; i < mesh.Length; ++i) {
            Vector3 angle = eulerAngle;
            if (i == PARTS_R) {
                angle.y = -angle.y;
            }

            if (mesh[i] != null) {
                mesh[i].transform.localEulerAngles = angle;
            }
        }
    }
}
