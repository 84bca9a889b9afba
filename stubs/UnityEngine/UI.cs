// Stand-in for the Unity engine's UI: Text, Image and Button. Nothing is drawn; the start program reads
// the texts and clicks the buttons.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }

    public class Image : Component
    {
        public Color color = new Color(1, 1, 1);
    }

    public class Button : Component
    {
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public class ButtonClickedEvent
        {
            readonly List<Action> calls = new List<Action>();

            public void AddListener(Action call) { calls.Add(call); }

            public void Invoke()
            {
                foreach (Action call in calls.ToList())
                {
                    try { call(); }
                    catch (Exception e) { Engine.Log(e.TargetSite.DeclaringType.Name + "." + e.TargetSite.Name, e); }
                }
            }
        }
    }
}
