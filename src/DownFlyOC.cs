/*
 * Spawns falling items for as long as this object lives. InitView stores the wind drift and spawn
 * interval and starts a coroutine. The coroutine creates one item, waits a jittered interval and
 * starts itself again. Each item gets a DOTween sequence that carries it down and sideways in
 * random steps and then destroys it.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class DownFlyOC : MonoBehaviour
{
    private float addFrequency;
    private float windOffsetX;
    const  float screenH = 1024.0f;
    const  float imageSize = 40.0f;
    public void InitView (float windOffset, float frequency){
        addFrequency = frequency;
        windOffsetX = windOffset;
        StartCoroutine(FlyingDown());
    }
    
    private IEnumerator FlyingDown(){
        AddDownThing();
        // With a frequency of 0.5, the wait is 0.4 to 0.55 seconds.
        float waitTime = addFrequency * Random.Range(0.8f, 1.1f);
        yield return new WaitForSeconds(waitTime);
        StartCoroutine(FlyingDown());
    }
    
    private void AddDownThing() {
        GameObject ThingPrefab = (GameObject)Resources.Load("Prefabs/DownThing");
        Transform downThing = Instantiate (ThingPrefab.transform, transform.gameObject.transform).transform;

        DownThingOC downThingOC = downThing.GetComponent<DownThingOC>();
        // Integer Random.Range excludes its upper bound, so the names run from taohua1 to taohua4;
        // a positive wind makes the item start further left.
        downThingOC.InitView("taohua"+Random.Range(1, 5), Random.Range(0.5f, 1f), windOffsetX > 0);

        float totalTime = Random.Range(6.0f, 8.0f);
        Sequence sequence = DOTween.Sequence().SetEase(Ease.Unset);
        // Gives 22 to 31 steps; for example, 7 s over 28 steps is 0.25 s per step.
        int segment = Random.Range(22, 32);
        float moveTime = totalTime / segment;
        float offSpeedX = windOffsetX / segment;
        // The total drop is 1024 + 80 = 1104, so the item falls from above the top edge to below
        // the bottom; with 24 steps, each step falls 46.
        float speedY = (screenH + imageSize * 2) / segment;
        
        float posX = downThingOC.transform.localPosition.x;
        float posY = downThingOC.transform.localPosition.y;

        downThing.transform.Rotate(new Vector3(Random.Range(0f, 360f),Random.Range(0f, 360f),Random.Range(0f, 360f)));

        for (int i = 0; i < segment; i++) {
            float windOffset = offSpeedX * Random.Range(0.8f, 1.1f);
            Vector3 target = new Vector3 (Random.Range(-75f, 75f), Random.Range(-75f, 75f), Random.Range(-75f, 75f));

            posY -= speedY;
            posX += windOffset;
            // Append starts a new step after the previous one ends, and the two Joins run the
            // rotation and the vertical move alongside it.
            sequence.Append(downThing.DOLocalMoveX(posX, moveTime).SetEase(Ease.Unset));
            sequence.Join(downThing.DOLocalRotate(target, moveTime, RotateMode.Fast));
            sequence.Join(downThing.DOLocalMoveY(posY, moveTime).SetEase(Ease.Unset));
        }
        sequence.AppendCallback (() => { 
            Destroy(downThing.gameObject);
        });
    }
}
