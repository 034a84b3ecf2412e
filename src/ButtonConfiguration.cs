/*
 * Holds one button's key and mouse mapping: up to three key codes, a combination number, a mouse
 * event, a toggle flag and a send-key delay, with getters and setters for most of them. The
 * default constructor puts -1 in each key and in the mouse event. Equality and hashing use only
 * the three keys, the combination number and the mouse event. The three Inverted methods map a
 * left-side modifier key to its right-side twin and back.
 */
using System;
using System.Windows.Forms;

namespace DesktopDialing 
{
    public class ButtonConfiguration
    {
        /// <summary>
        /// Key codes stored as ints; the Inverted methods compare such values against
        /// System.Windows.Forms.Keys members, and the default constructor puts -1 here.
        /// </summary>
        private int Key1;
        private int Key2;
        private int Key3;

        private int KeyCombinationNumber;
        private int MouseEvent;

        private bool KeyToggle;
        private int sendkeyDelay;


        public ButtonConfiguration() 
        {
            this.Key1 = -1;
            this.Key2 = -1;
            this.Key3 = -1;
            this.KeyCombinationNumber = 0;
            this.MouseEvent = -1;

            this.KeyToggle = false;
            this.sendkeyDelay = 0;
        }

        /// <summary>
        /// This overload does not set KeyToggle or sendkeyDelay, so they keep their field defaults,
        /// false and 0. m_id stays -1 from its initializer.
        /// </summary>
        public ButtonConfiguration(int Key1, int Key2, int Key3, 
                                    int KeyCombinationNumber, int  MouseEvent)
        {
            this.Key1 = Key1;
            this.Key2 = Key2;
            this.Key3 = Key3;
            this.KeyCombinationNumber = KeyCombinationNumber;
            this.MouseEvent = MouseEvent;

        }

        /// <summary>
        /// The only way shown to set KeyToggle from outside, because setKeyToggle is private.
        /// </summary>
        public ButtonConfiguration(int Key1, int Key2, int Key3,
                                    int KeyCombinationNumber, int MouseEvent,
                                    bool hasToggle, int sendkeyDelay) {
                                        this.Key1 = Key1;
                                        this.Key2 = Key2;
                                        this.Key3 = Key3;
                                        this.KeyCombinationNumber = KeyCombinationNumber;
                                        this.MouseEvent = MouseEvent;

                                        this.KeyToggle = hasToggle;
                                        this.sendkeyDelay = sendkeyDelay;

                                    }



       /// <summary>
       /// Compares the same five fields as Equals(ButtonConfiguration) and GetHashCode. KeyToggle,
       /// sendkeyDelay and m_id take no part, so two configurations that differ only there are
       /// equal.
       /// </summary>
       public  override bool Equals(object obj)
       {
            if (obj == null)
                return false;

            ButtonConfiguration cnf = obj as ButtonConfiguration;
            // The cast makes this a reference null check. An argument of another type becomes null
            // through as, so it returns false.
            if ((System.Object)cnf == null)
                return false;

            return Key1 == cnf.Key1 && Key2 == cnf.Key2 && Key3 == cnf.Key3 && KeyCombinationNumber == cnf.KeyCombinationNumber &&
                MouseEvent == cnf.MouseEvent;


        }

        public bool Equals(ButtonConfiguration p)
        {

            if ((object)p == null)
                return false;

            return Key1 == p.Key1 && Key2 == p.Key2 && Key3 == p.Key3 && KeyCombinationNumber == p.KeyCombinationNumber &&
                MouseEvent == p.MouseEvent;
        }

        /// <summary>
        /// XOR of the five fields Equals compares, so equal objects hash alike. Field order is
        /// lost: keys (A, B, -1) and (B, A, -1) hash the same although they are unequal. The
        /// default instance gives -1 ^ -1 ^ -1 ^ 0 ^ -1 = 0.
        /// </summary>
        public override int GetHashCode()
        {
            return Key1 ^ Key2 ^ Key3 ^ KeyCombinationNumber ^ MouseEvent;
        }

        /// <summary>
        /// Starts at -1. In this class only the private SetID changes it.
        /// </summary>
        private int m_id = -1;
        public int GetID()
        {
            return m_id;
        }

        private void SetID(int id)
        {
            m_id = id;
        }

        public int GetKey1()
        {
            return Key1;
        }


        /// <summary>
        /// Works on its argument, not on the stored Key1. Example: Keys.LShiftKey returns
        /// Keys.RShiftKey and Keys.RMenu returns Keys.LMenu. Any key without a left/right twin,
        /// including -1, returns 0, which is Keys.None.
        /// </summary>
        public int GetKey1Inverted(int Key1)
        {
            if (Key1 == (int)Keys.LShiftKey)    //Left Shift
                return (int)Keys.RShiftKey;     //Right Shift
            if (Key1 == (int)Keys.RShiftKey)
                return (int)Keys.LShiftKey;
            if (Key1 == (int)Keys.LControlKey) //Left Control
                return (int)Keys.RControlKey; //Right Control
            if (Key1 == (int)Keys.RControlKey)
                return (int)Keys.LControlKey;
            if (Key1 == (int)Keys.LMenu) //Left Alt
                return (int)Keys.RMenu;  //Right Alt
            if (Key1 == (int)Keys.RMenu)
                return (int)Keys.LMenu;

            if (Key1 == (int)Keys.LWin) //Left Winkey
                return (int)Keys.RWin; //RIGHT winkey
            if (Key1 == (int)Keys.RWin)
                return (int)Keys.LWin;

            return 0;
        }

        public void setKey1(int Key1) 
        {
            this.Key1 = Key1;
        }

        public int GetKey2()
        {
            return Key2;
        }

        /// <summary>
        /// Same mapping as GetKey1Inverted, applied to the argument rather than to the stored Key2.
        /// </summary>
        public int GetKey2Inverted(int Key2)
        {
            if (Key2 == (int)Keys.LShiftKey)    //Left Shift
                return (int)Keys.RShiftKey;     //Right Shift
            if (Key2 == (int)Keys.RShiftKey)
                return (int)Keys.LShiftKey;
            if (Key2 == (int)Keys.LControlKey) //Left Control
                return (int)Keys.RControlKey; //Right Control
            if (Key2 == (int)Keys.RControlKey)
                return (int)Keys.LControlKey;
            if (Key2 == (int)Keys.LMenu) //Left Alt
                return (int)Keys.RMenu;  //Right Alt
            if (Key2 == (int)Keys.RMenu)
                return (int)Keys.LMenu;

            if (Key2 == (int)Keys.LWin) //Left Winkey
                return (int)Keys.RWin; //RIGHT winkey
            if (Key2 == (int)Keys.RWin)
                return (int)Keys.LWin;

            return 0;
        }

        public void setKey2(int Key2)
        {
            this.Key2 = Key2;
        }

        public int GetKey3()
        {
            return Key3;
        }

        /// <summary>
        /// Same mapping as GetKey1Inverted, applied to the argument rather than to the stored Key3.
        /// </summary>
        public int GetKey3Inverted(int Key3)
        {
            if (Key3 == (int)Keys.LShiftKey)    //Left Shift
                return (int)Keys.RShiftKey;     //Right Shift
            if (Key3 == (int)Keys.RShiftKey)
                return (int)Keys.LShiftKey;
            if (Key3 == (int)Keys.LControlKey) //Left Control
                return (int)Keys.RControlKey; //Right Control
            if (Key3 == (int)Keys.RControlKey)
                return (int)Keys.LControlKey;
            if (Key3 == (int)Keys.LMenu) //Left Alt
                return (int)Keys.RMenu;  //Right Alt
            if (Key3 == (int)Keys.RMenu)
                return (int)Keys.LMenu;

            if (Key3 == (int)Keys.LWin) //Left Winkey
                return (int)Keys.RWin; //RIGHT winkey
            if (Key3 == (int)Keys.RWin)
                return (int)Keys.LWin;

            return 0;
        }

        public void setKey3(int Key3)
        {
            this.Key3 = Key3;
        }

        public int GetKeyCombinationNumber()
        {
            return KeyCombinationNumber;
        }

        public void setKeyCombinationNumber(int KeyCombinationNumber)
        {
            this.KeyCombinationNumber = KeyCombinationNumber;
        }

        public int getMouseEvent()
        {
            return MouseEvent;
        }

        public void setMouseEvent(int MouseEvent)
        {
            this.MouseEvent = MouseEvent;
        }

        public bool getKeyToggle()
        {
            return KeyToggle;
        }

        private void setKeyToggle(bool hasToggle)
        {
            this.KeyToggle = hasToggle;
        }

        public int getSendkeyDelay()
        {
            return sendkeyDelay;
        }

        /// <summary>
        /// Stored as given with no range check, so a negative delay passes through unchanged.
        /// </summary>
        public void setSendkeyDelay(int sendkeyDelay)
        {
            this.sendkeyDelay = sendkeyDelay;
        }
    }
}
