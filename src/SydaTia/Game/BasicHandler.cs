/*
 * Empty class whose only member is a constructor that does nothing.
 */
using UnityEngine;

namespace SydaTia.Game
{
	public class BasicHandler
    {
	    public BasicHandler()
	    {

	    }

	}
}
