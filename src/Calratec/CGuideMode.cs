/*
 * Two field-only records with no behaviour: a guide model with a trigger, a data value and an
 * integer list GuideNodeList, and a guide node with type, frame settings, text and a tower ID.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace Calratec
{
    public class CGuideModelData
    {
        public string ModelName;
        public int ID;
        public int PreTask;
        public GuideModelTriggerType Trigger;
        public int Data;
        public List<int> GuideNodeList;
    }
    public class CGuideNodeData
    {
        public int ID;
        public GuideNodeType Type;
        public GuideNodeFrameType FrameType;
        public string Name;
        public int TowerID;
        public GuideNodeFramePosition FramePosition;
        public string GuideText;
        public string Control;
    }
}
