using UnityEngine;
using System;

/// <summary>
/// Event arguments that pair a TypeEventType with a U3DTypeBaseData payload.
/// </summary>
public class U3DTypeEvent : EventArgs {
	
	public TypeEventType evtType; 
    public U3DTypeBaseData evtData;

    public U3DTypeEvent(TypeEventType _in_type, U3DTypeBaseData _in_data) {

		evtType = _in_type;
        evtData = _in_data;
    }

	public U3DTypeEvent(TypeEventType _in_type) {
		
		evtType = _in_type;
		// This constructor leaves the payload null, so readers must check evtData.
		evtData = null;
	}
}
