/*
 * Subclass of the task list item that adds no behaviour of its own.
 */
using Ixberex;
using UnityEngine;
using UnityEngine.UI;
namespace Ixberex
{
	public class CreditAchieveItemBase : CreditTaskItemBase
	{
	}
}
