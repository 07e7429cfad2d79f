/*
 * Extends the UIInput text field with plain delegates for select, change and submit, so callers
 * can subscribe without EventDelegate lists.
 */
using UnityEngine;

public class UIInput_Event : UIInput 
{
	public delegate void CallBack_OnSelect( bool isSelect );
	public delegate void CallBack_OnChanged( );
	public delegate void CallBack_OnSubmit( );

	public CallBack_OnSelect		onSelect;
	public CallBack_OnChanged		_onChange;
	public CallBack_OnSubmit		_onSubmit;



	void Awake()
	{
		// Registers the forwarders on UIInput's own event lists, so _onChange and _onSubmit fire
		// whenever those events fire.
		EventDelegate.Add( this.onChange, OnChange );
		EventDelegate.Add( this.onSubmit, OnSubmit );
	}

	public void OnChange()
	{
		if (_onChange != null) {
			_onChange();
		}
	}

	public void OnSubmit()
	{
		if (_onSubmit != null) {
			_onSubmit();
		}
	}
	

	override protected void OnSelect(bool isSelected) {
		// The base handling runs first, so the callback sees the field already in its new
		// selection state.
		base.OnSelect (isSelected);

		if ( onSelect != null ) onSelect( isSelected ); 
	}

}
