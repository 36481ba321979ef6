// Stands in for the Unity engine: Toggle, an on/off control that reports changes and keeps its ToggleGroup to one toggle on.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Toggle : Selectable
    {
        [Serializable]
        public class ToggleEvent : UnityEvent<bool> { }

        bool on;
        ToggleGroup toggleGroup;

        public ToggleEvent onValueChanged { get; set; } = new ToggleEvent();
        public ToggleGroup group { get { return toggleGroup; } set { SetToggleGroup(value, true); } }
        public bool isOn { get { return on; } set { Set(value); } }

        protected override void OnEnable() { base.OnEnable(); SetToggleGroup(toggleGroup, false); }
        protected override void OnDisable() { SetToggleGroup(null, false); base.OnDisable(); }

        void SetToggleGroup(ToggleGroup newGroup, bool setMember)
        {
            if (toggleGroup != null) toggleGroup.UnregisterToggle(this);
            if (setMember) toggleGroup = newGroup;
            if (newGroup != null && IsActive()) newGroup.RegisterToggle(this);
            if (newGroup != null && on && IsActive()) newGroup.NotifyToggleOn(this);
        }

        void Set(bool value)
        {
            if (on == value) return;
            on = value;
            if (toggleGroup != null && toggleGroup.isActiveAndEnabled && IsActive())
            {
                if (on || (!toggleGroup.AnyTogglesOn() && !toggleGroup.allowSwitchOff))
                {
                    on = true;
                    toggleGroup.NotifyToggleOn(this);
                }
            }
            onValueChanged.Invoke(on);
        }
    }
}
