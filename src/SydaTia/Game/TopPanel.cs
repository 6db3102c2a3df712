using Ixberex;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

namespace SydaTia.Game
{
	public class TopPanel : AbstractAnimPanel
	{

    }
}
