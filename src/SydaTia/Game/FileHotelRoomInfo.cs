/*
 * Keeps a list of PersionControler objects for one room, without duplicates. Register adds an
 * entry and prunes destroyed ones, UnRegister removes one entry, and ResetAsset destroys every
 * listed object but leaves the list itself as it is.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SydaTia.Game
{
    public class FileHotelRoomInfo
    {
        public List<PersionControler> persionControlers;
        public FileHotelRoomInfo()
        {
            persionControlers = new List<PersionControler>();
        }

        public void Register(PersionControler persionControler)
        {
            // Destroyed Unity objects compare equal to null, so each successful add also sweeps
            // them out. The i-- revisits the index that the next entry shifted into.
            if (!persionControlers.Contains(persionControler))
            {
                persionControlers.Add(persionControler);
                for (int i = 0; i < persionControlers.Count; i++)
                {
                    if (persionControlers[i] == null)
                    {
                        persionControlers.Remove(persionControlers[i]);
                        i--;
                    }
                }
            }
        }

        public void UnRegister(PersionControler persionControler)
        {
            if (persionControlers.Contains(persionControler))
            {
                persionControlers.Remove(persionControler);
            }
        }

        public void ResetAsset()
        {
            if (persionControlers != null)
            {
                // Because the list is not cleared, destroyed entries stay listed until a later
                // Register prunes them.
                for (int i = 0; i < persionControlers.Count; i++)
                {
                    Object.Destroy(persionControlers[i]);
                }
            }
        }

    }
}
