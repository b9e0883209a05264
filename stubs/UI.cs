// Stand-in for Unity UI (UnityEngine.UI widgets) and UnityEngine.Events (UnityEvent, UnityAction); nothing is drawn.
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        readonly List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction call) { calls.Add(call); }
        public void RemoveAllListeners() { calls.Clear(); }
        public void Invoke() { foreach (UnityAction a in calls.ToArray()) a(); }
    }

    public abstract class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) { calls.Add(call); }
        public void RemoveAllListeners() { calls.Clear(); }
        public void Invoke(T0 arg0) { foreach (UnityAction<T0> a in calls.ToArray()) a(arg0); }
    }
}

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        public virtual Color color { get; set; } = Color.white;
    }

    public abstract class MaskableGraphic : Graphic { }

    public class Text : MaskableGraphic
    {
        public virtual string text { get; set; } = "";
    }

    public class Image : MaskableGraphic
    {
        public Sprite sprite { get; set; }
    }

    public class Selectable : UIBehaviour { }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }
        ButtonClickedEvent clicked = new ButtonClickedEvent();
        public ButtonClickedEvent onClick { get { return clicked; } }
        internal override void OnCloned() { clicked = new ButtonClickedEvent(); }
    }

    public class InputField : Selectable
    {
        /// <summary>
        /// Setting text fires nothing here; in Unity, setting InputField.text also invokes its
        /// onValueChanged.
        /// </summary>
        public string text { get; set; } = "";
    }

    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float> { }
        SliderEvent changed = new SliderEvent();
        float current;
        public SliderEvent onValueChanged { get { return changed; } }
        // Setting a different value fires onValueChanged.
        public virtual float value
        {
            get { return current; }
            // No clamping here: Unity's Slider keeps value within minValue and maxValue, 0 to 1 by
            // default, so setting 5 reads back 5 here and 1 in Unity.
            set { if (current == value) return; current = value; changed.Invoke(value); }
        }
        internal override void OnCloned() { changed = new SliderEvent(); }
    }

    public class Dropdown : Selectable
    {
        public class DropdownEvent : UnityEvent<int> { }
        public class OptionData
        {
            public string text { get; set; }
            public OptionData() { }
            public OptionData(string text) { this.text = text; }
        }

        DropdownEvent changed = new DropdownEvent();
        List<OptionData> optionList = new List<OptionData>();
        int current;

        public DropdownEvent onValueChanged { get { return changed; } }
        public List<OptionData> options { get { return optionList; } set { optionList = value ?? new List<OptionData>(); } }
        // Clamped to the options; setting a different value fires onValueChanged.
        public int value
        {
            get { return current; }
            set
            {
                int v = System.Math.Max(0, System.Math.Min(value, optionList.Count - 1));
                if (v == current) return;
                current = v;
                changed.Invoke(v);
            }
        }
        public void ClearOptions() { optionList.Clear(); current = 0; }
        public void AddOptions(List<string> options) { foreach (string s in options) optionList.Add(new OptionData(s)); }

        internal override void OnCloned()
        {
            changed = new DropdownEvent();
            var copy = new List<OptionData>();
            foreach (OptionData o in optionList) copy.Add(new OptionData(o.text));
            optionList = copy;
        }
    }
}
