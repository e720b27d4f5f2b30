/*
 * Adds nothing to IAPMockService; all behavior comes from that base class.
 */
using UnityEngine;
using Modal;
using DraleTra;

namespace Telvelix
{	
	public class IAPService : IAPMockService
	{
	}
}
