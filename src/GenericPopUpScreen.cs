/*
 * Drives a localized modal pop-up that shows either Yes/No buttons or a single OK button.
 * ResetScreen translates the static texts, plays the content animation, subscribes to EasyTouch
 * taps and wires each Button to a private handler. A FillpopUp overload then sets the title and
 * description and stores the callbacks. A tap is forwarded to the picked Button, whose handler
 * runs the stored callback and then Close, which clears GameController.isPopUpFront, unsubscribes
 * and destroys the pop-up.
 */
using UnityEngine;
using System;

public class GenericPopUpScreen : MonoBehaviour
{
       
    public GameObject content;
    public GameObject twoButtons;
    public GameObject oneButton;
    
    public Button btnYes;
    public Button btnNo;
    public Button btnOk;
    
    /// <summary>
    /// Each text is set on both meshes of a pair, and each mesh is committed so it redraws.
    /// </summary>
    public tk2dTextMesh titles;
    public tk2dTextMesh titleS;
    public tk2dTextMesh descriptions;
    public tk2dTextMesh descriptionS;

    private Action _yesAction;
    private Action _noAction;
    private Action _okAction;

    /// <summary>
    /// Only OnTap uses this, holding the Button of the last tap.
    /// </summary>
    private Button _btn;
    
    public tk2dTextMesh[] screenTexts;

    public void ResetScreen()
    {
        SetLang();
        content.animation.Play();
        // Close must undo this subscription, or the static EasyTouch event keeps calling this
        // handler.
        SuscribeEvents();
        btnYes.onTapAction = YesAction;
        btnNo.onTapAction = NoAction;
        btnOk.onTapAction = OkAction;
    }

    void SetLang()
    {
        Language.instance.GetText(screenTexts);
    }

    public void SuscribeEvents()
    {
        EasyTouch.On_SimpleTap += OnTap;
    }

    public void UnsuscribeEvents()
    {
        EasyTouch.On_SimpleTap -= OnTap;
    }

    private void OnTap(Gesture gesture)
    {
        // Taps on empty space, or on objects without a Button, are ignored.
        if (gesture.pickObject == null) return;
        _btn = gesture.pickObject.GetComponent<Button>();
        if (_btn == null) return;
        _btn.OnTap();
    }

    public void FillpopUp(string titleKey, string descriptionKey, int qtyOfProd, Action yesAction, Action noAction)
    {
        var title = Language.instance.GetText(titleKey);
        titles.text = title;
        titleS.text = title;
        titles.Commit();
        titleS.Commit();

        // With a nonzero quantity the description is the localized text, then the number, then the
        // txtCoins text, so a quantity of 50 puts 50 between the two; a quantity of zero shows the
        // plain description.
        if (qtyOfProd != 0)
        {
            var description = Language.instance.GetText(descriptionKey) + qtyOfProd.ToString() + Language.instance.GetText("txtCoins");
            descriptionS.text = description;
            descriptions.text = description;
            descriptions.Commit();
            descriptionS.Commit();
        }
        else
        {
            var des = Language.instance.GetText(descriptionKey);
            descriptionS.text = des;
            descriptions.text = des;
            descriptions.Commit();
            descriptionS.Commit();
        }

        _yesAction = yesAction;
        _noAction = noAction;
        // Storing Yes/No callbacks shows the two-button row and hides the OK row.
        twoButtons.SetActive(true);
        oneButton.SetActive(false);
    } 

    public void FillpopUp(string titleKey, string descriptionKey, Action okAction, Action noAction)
    {
        var title = Language.instance.GetText(titleKey);
        titles.text = title;
        titleS.text = title;
        titles.Commit();
        titleS.Commit();

        var description = Language.instance.GetText(descriptionKey);
        descriptionS.text = description;
        descriptions.text = description;
        descriptions.Commit();
        descriptionS.Commit();
        
        // The OK callback is stored as the Yes action here, so the Yes button runs it.
        _yesAction = okAction;
        _noAction = noAction;
        twoButtons.SetActive(true);
        oneButton.SetActive(false);
    }
    
    public void FillpopUp(string titleKey, string descriptionKey, Action okAction)
    {
        var title = Language.instance.GetText(titleKey);
        titles.text = title;
        titleS.text = title;
        titles.Commit();
        titleS.Commit();

        var description = Language.instance.GetText(descriptionKey);
        descriptionS.text = description;
        descriptions.text = description;
        descriptions.Commit();
        descriptionS.Commit();
        
        _okAction = okAction;
        // Only the OK row is shown.
        twoButtons.SetActive(false);
        oneButton.SetActive(true);
    }

    private void Update()
    {
        // Escape closes the pop-up without running any callback.
        if (Input.GetKeyDown(KeyCode.Escape))
            Close();
    }

    private void YesAction()
    {
        // Callbacks are optional, and a null one still closes the pop-up.
        if (_yesAction != null) _yesAction();
        Close();
    }

    private void NoAction()
    {
        if (_noAction != null) _noAction();
        Close();
    }
    
    private void OkAction()
    {
        if (_okAction != null) _okAction();
        Close();
    }

    private void Close()
    {
        GameController.instance.isPopUpFront = false;
        UnsuscribeEvents();
        // Destroying the object ends the pop-up, so each pop-up instance is used only once.
        Destroy(gameObject);
    }


}
