/*
 * Chase camera run in LateUpdate. Each frame blends distance, height, damping and angle toward the
 * preset at pointList[nowIndex] at changeSpeed. It then either orbits the target's yaw with its
 * own damped world height, or locks behind and above the target along the target's own axes.
 * SetCameraIndex picks a preset by GameObject name. The boost shake is one DOTween tween with id
 * "BoostCamera", and the fades use iTween.
 */
using DG.Tweening;
using UnityEngine;

public class SmoothFollow : MonoBehaviour
{
    public CameraPositionDate[] pointList;

    public Transform theCameraparent;

    public Camera theCamera;

    public int nowIndex;

    /// <summary>
    /// SetToOldCamera switches nowIndex back to this value.
    /// </summary>
    public int oldIndex;

    public Transform target;

    public float changeSpeed = 5.0f;

    public float distance = 10.0f;

    public float height = 5.0f;

    public float heightDamping = 2.0f;

    public float rotationDamping = 3.0f;

    public float angle;

    private bool fixedToTarget;

    /// <summary>
    /// Real time of the previous frame, used for the delta when useTimeScale is false so the camera
    /// keeps moving while time scale is 0.
    /// </summary>
    public float lastTime;

    private float nowTimeDelta;

    private bool isUseRotate = true;

    public bool useTimeScale = true;

    public bool isFollow=true;

    void Start()
    {
        // Creates the shake tween and pauses it at once, so later ShakeCamera calls only resume
        // it.
        ShakeCamera();
        StopShakeCamera();
    }

    public void SetCameraDrak()
    {
        iTween.CameraFadeAdd();
        iTween.CameraFadeTo(1f, 1f);
    }

    public void SetCameraLight()
    {
        iTween.CameraFadeAdd();
        iTween.CameraFadeTo(0f, 1f);
    }

    public void SetCameraDrakToLight()
    {
        iTween.CameraFadeAdd();
        iTween.CameraFadeFrom(1f, 0.5f);
    }

    public void ShakeCamera()
    {
        if (!DOTween.IsTweening("BoostCamera"))
        {
           
            // Lasts 100000 seconds with strength 0.1, vibrato 1 and randomness 90, so in play it
            // runs until it is paused.
            theCamera.transform.DOShakePosition(100000, 0.1f, 1, 90, false).SetId("BoostCamera");
        }
        else
        {
            DOTween.Play("BoostCamera");

        }

    }

    public void StopShakeCamera()
    {
        DOTween.Pause("BoostCamera");
    }

    public void SetUseRotate()
    {
        isUseRotate = true;
    }

    public void SetNoUseRotate()
    {
        isUseRotate = false;
    }

    public void SetCameraIndex(string cname, float speed)
    {
        changeSpeed = speed;
        nowIndex = ReturnCamera(cname);
     
    }

    public void SetToOldCamera(float speed)
    {
        changeSpeed = speed;
       
        nowIndex = oldIndex;

        
    }

    private int ReturnCamera(string cname)
    {
        for (int i = 0; i < pointList.Length; i++)
        {
            if (pointList[i].gameObject.name == cname)
            {
                return i;
            }
        }
        // An unknown name falls back to preset 0.
        return 0;
    }

    private void DealCamera()
    {
        if (!isFollow)
        {
            return;
        }
        if (useTimeScale == true)
        {
            nowTimeDelta = Time.deltaTime;
        }
        else
        {
            nowTimeDelta = Time.realtimeSinceStartup - lastTime;
        }
        // Updated on every followed frame whatever the mode, so switching useTimeScale does not
        // produce a large delta.
        lastTime = Time.realtimeSinceStartup;

        if (!target)
            return;

        fixedToTarget = pointList[nowIndex].fixedToTarget;


        if (fixedToTarget == false)
        {
            // The blend factor is changeSpeed times delta. For example, 5 × 0.02 closes 10% of the
            // gap each frame, and a factor of 1 or more snaps to the preset.
            distance = Mathf.Lerp(distance, pointList[nowIndex].distance, changeSpeed * nowTimeDelta);
            height = Mathf.Lerp(height, pointList[nowIndex].height, changeSpeed * nowTimeDelta);
            heightDamping = Mathf.Lerp(heightDamping, pointList[nowIndex].heightDamping, changeSpeed * nowTimeDelta);
            rotationDamping = Mathf.Lerp(rotationDamping, pointList[nowIndex].rotationDamping, changeSpeed * nowTimeDelta);
            angle= Mathf.Lerp(angle,pointList[nowIndex].angle, changeSpeed * nowTimeDelta);

            float wantedRotationAngle = target.eulerAngles.y + angle;
            float wantedHeight = target.position.y + height;

            float currentRotationAngle = transform.eulerAngles.y;
            float currentHeight = transform.position.y;

            theCameraparent.localPosition = Vector3.Lerp(theCameraparent.localPosition,
                pointList[nowIndex].positionOffset, 4f * nowTimeDelta);


            if (isUseRotate)
            {
                currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * nowTimeDelta);
            }
            else
            {
                // A factor of 0 keeps the current yaw, so the camera stops turning with the
                // target.
                currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, 0 * nowTimeDelta);
            }

            currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * nowTimeDelta);

            Quaternion currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);

            // The camera is placed at the target, moved back by distance along the damped yaw, and
            // then given the damped height, so the target's pitch does not tilt it.
            transform.position = target.position;

            transform.position -= currentRotation * Vector3.forward * distance;

            Vector3 position = transform.position;
            position.y = currentHeight;
            transform.position = position;

            transform.LookAt(target);
        }
        else
        {
            theCameraparent.localPosition = Vector3.Lerp(theCameraparent.localPosition,
                   pointList[nowIndex].positionOffset, 4f * nowTimeDelta);

            distance = Mathf.Lerp(distance, pointList[nowIndex].distance, changeSpeed * nowTimeDelta);
            height = Mathf.Lerp(height, pointList[nowIndex].height, changeSpeed * nowTimeDelta);
            heightDamping = Mathf.Lerp(heightDamping, pointList[nowIndex].heightDamping, changeSpeed * nowTimeDelta);
            rotationDamping = Mathf.Lerp(rotationDamping, pointList[nowIndex].rotationDamping, changeSpeed * nowTimeDelta);
            angle = Mathf.Lerp(angle, pointList[nowIndex].angle, changeSpeed * nowTimeDelta);

            Vector3 wantedPosition = target.position;
            //为了反向  
            wantedPosition += -target.forward * distance;
            // Using target.forward and target.up makes this mode follow the target's pitch and
            // roll as well.
            wantedPosition += target.up * height;

            // heightDamping × delta is the rate passed for the whole position here, not only for
            // height.
            transform.LerpPosition(wantedPosition, heightDamping * nowTimeDelta);
            transform.LookAt(target, target.up);
        }

        // Keeps the camera from going below y 0.
        if (transform.position.y < 0)//y小于0时固定位置  
        {
            transform.SetPY(0);
        }
    }

    void LateUpdate()
    {
        DealCamera();
    }

}
