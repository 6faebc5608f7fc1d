/*
 * Holds two option flags for opening a file: whether to load only the selected chemicals, and
 * whether to notify on success.
 */
namespace Toolbox.Modules.Input.Declarations
{
    public class OpenFileParams
    {
        private bool _LoadOnlySelectedChems;

        public bool LoadOnlySelectedChems
        {
            get { return _LoadOnlySelectedChems; }
            set { _LoadOnlySelectedChems = value; }
        }

        private bool _NotifyOnSuccess;

        public bool NotifyOnSuccess
        {
            get { return _NotifyOnSuccess; }
            set { _NotifyOnSuccess = value; }
        }


        public OpenFileParams()
        {
            // Notifying is on by default, while LoadOnlySelectedChems keeps the bool default of
            // false.
            NotifyOnSuccess = true;
        }

    }
}
