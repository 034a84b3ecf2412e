/*
 * Holds one client's button setup as display strings. The constructor turns integer key codes into
 * key names with KeysConverter and the mouse code into text, and the getters return these
 * unchanged.
 */
using System.Windows.Forms;

namespace DesktopDialing.Gui_Forms
{
    public class diagClientConfig
    {

        string key1;
        string key2;
        string key3;
        int keynum;
        string mousebutton;


        public diagClientConfig(int ikey1, int ikey2, int ikey3, int ikeynum, int imousebutton)
        {


            //convert int keys to string equivalent
            KeysConverter converter = new KeysConverter();

            // A code of -1 marks an unused key, so its field stays null, which the IsNullOrEmpty
            // checks in DiagnosticsControl treat as empty.
            if (ikey1 != -1)
            {
                key1 = converter.ConvertToString(ikey1);
            }
            if (ikey2 != -1)
            {
                key2 = converter.ConvertToString(ikey2);
            }
            if (ikey3 != -1)
            {
                key3 = converter.ConvertToString(ikey3);
            }

            // Stored unchecked; the combobox handler formats only -1, 1, 2 and 3.
            keynum = ikeynum;

            mousebutton = HelperFunctions.convertMouseEventToString(imousebutton);

        }


        public string getKey1()
        {
            return key1;
        }

        public string getKey2()
        {
            return key2;
        }

        public string getKey3()
        {
            return key3;
        }

        public int getKeynum()
        {
            return keynum;
        }

        public string getMousebutton()
        {
            return mousebutton;
        }



    }

}
