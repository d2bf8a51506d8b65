/*
 * Mutable node for a cost center tree. It stores an id, type, name, number, image index and
 * selection flag, each with a getter and a setter. The DragData property packs four of these
 * values into a dictionary for drag-and-drop.
 */
using System;
using System.Collections.Generic;

namespace time.track
{
    public class TreeCostCenter
    {
        private string id;
        private int type;
        private string name;
        private int imageIndex;
        private string number;
        /// <summary>
        /// The constructor does not set this, so a new node starts unselected.
        /// </summary>
        private bool selected;

        public TreeCostCenter(string id, int type, string name,string number,int imageIndex)
        {
            this.id = id;
            this.type = type;
            this.name = name;
            this.imageIndex = imageIndex;
            this.number = number;
        }

        /// <summary>
        /// Carries only id, name, type and number. imageIndex and selected are left out.
        /// </summary>
        public object DragData
        {
            get
            {
                // A new dictionary is built on every read, so editing the returned object does not
                // change the node. The four keys are distinct, so the Add calls never collide.
                Dictionary<string, object> data = new Dictionary<string, object>();
                data.Add("id", id);
                data.Add("name", name);
                data.Add("type", type);
                data.Add("number", number);
                return data;
            }
        }

        public String Id
        {
            get { return id; }
            set { id = value; }
        }

        public int Type
        {
            get { return type; }
            set { type = value; }
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public int ImageIndex
        {
            get { return imageIndex; }
            set { imageIndex = value; }
        }

        public string Number
        {
            get { return number; }
            set { number = value; }
        }

        public bool Selected
        {
            get { return selected; }
            set { selected = value; }
        }
    }
}
