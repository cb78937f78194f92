using ScanEngine.Core;

namespace DuD9vN78xDoUTlkMQoy
{
    /// <summary>
    /// The engine's remover of found threats: cDeleteSpyware with its abort and pause flags
    /// reached through methods.
    /// </summary>
    internal class HxreVi7po2RCv5aoxIf : cDeleteSpyware
    {
        /// <summary>
        /// Whether the running delete was asked to stop.
        /// </summary>
        public bool LVc70DqHAr()
        {
            return AbortDelete;
        }

        /// <summary>
        /// Asks the running delete to stop, or clears that request.
        /// </summary>
        public void DGq7ZeOX3r(bool bAbort)
        {
            AbortDelete = bAbort;
        }

        /// <summary>
        /// Pauses or resumes the running delete.
        /// </summary>
        public void Xj677WhQvy(bool bPause)
        {
            PauseDelete = bPause;
        }
    }
}
