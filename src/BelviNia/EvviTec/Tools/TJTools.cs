/*
 * A single shared instance that quits the running application on request.
 */
using UnityEngine;

namespace BelviNia.EvviTec.Tools
{
    public class TJTools
    {
        public static readonly TJTools Instance = new TJTools();

        public void QuitGame()
        {
            Application.Quit();
        }
    }
}
