/*
 * Exposes the field's character, chat and target anchors through a static Instance, and selects
 * field cameras by tab index.
 */
using UnityEngine;




public class FieldSpec : MonoBehaviour {

    public static FieldSpec Instance;



    public DCTab camAnimTab;

    public Transform charPoint;

    public Transform chat1stPoint;

    public Transform targetPoint;



    void Awake() {

        Instance = this;

    }



    public void ActiveFieldCam(int camNum) {
        camAnimTab.TabSelect(camNum);
    }
}
