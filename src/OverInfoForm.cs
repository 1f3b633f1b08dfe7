/*
 * Shows an end-of-plan window whose image fades from clear to white over 1.2 seconds on start.
 * Close fades it back to clear and calls the base close only when that fade ends, while refreshing
 * every plan at once. Create instantiates PREFAB only while no instance is registered.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using DG.Tweening;
using Debug = UnityEngine.Debug;
//计划结束窗口
public class OverInfoForm : Form
{
    public static GameObject PREFAB;
    public static OverInfoForm instance = null;
    public Image image;

    public OverInfoForm()
    {
    }


    private void Awake()
    {
        base.Awake();
        instance = this;
    }

    // Use this for initialization
    void Start()
    {
        image.DOColor(Color.white, 1.2f).ChangeStartValue(Color.clear).OnComplete(() =>
        {
            EffectTimer.Do(delay());
        });
    }
    IEnumerator delay()
    {

        yield return new WaitForSeconds(.6f);
    }
    public override void Close()
    {
        image.DOColor(Color.clear, 1.2f).ChangeStartValue(Color.white).OnComplete(() =>
        {
            FinishClose();
        });
        foreach(var plan in Plan.Plans)
        {
            plan.Reflash();
        }
    }
    private void FinishClose()
    {
        base.Close();
    }

    /// <summary>
    /// 创建窗口
    /// </summary>
    public static void Create()
    {
        // Awake sets instance, so calls after the first instantiation do nothing.
        if (instance == null)
        {
            Instantiate(PREFAB);
        }
    }
}
