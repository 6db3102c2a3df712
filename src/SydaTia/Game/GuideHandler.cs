/*
 * Drives a tutorial hint made of a hand frame animation, a point and a line, all hidden on Awake
 * until Show is called. Show turns them on and loops the hand down toward local Y -200; Hide stops
 * that tween and puts the hand back where Show found it.
 */
using DG.Tweening;
using SydaTia.Game;
using Ixberex;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class GuideHandler : WorldUIBindPos
    {   
        [SerializeField]
        private ImageFrameAnim m_Hand = null;
        [SerializeField]
        private Image m_HandImg = null;
        [SerializeField]
        private Image m_Point = null;
        [SerializeField]
        private Image m_Line = null;

        /// <summary>
        /// Hand's local position captured by Show; it stays at the zero vector until Show runs, so
        /// a Hide before any Show moves the hand to the local origin.
        /// </summary>
        Vector3 m_InitPos;

        void Awake()
        {
            m_Hand.gameObject.SetActive(false);
            m_Point.gameObject.SetActive(false);
            m_Line.gameObject.SetActive(false);
        }

        public void Show()
        {
            m_Hand.gameObject.SetActive(true);
            m_InitPos = m_Hand.transform.localPosition;
            m_Hand.Play(false);
            m_Point.gameObject.SetActive(true);
            m_Line.gameObject.SetActive(true);
            // Moves from the captured position to local Y -200 in one second, linearly; -1 loops
            // forever, each loop restarting from the start.
            m_Hand.transform.DOLocalMoveY(-200, 1).SetEase(Ease.Linear).SetLoops(-1);
        }

        public void Hide()
        {
            m_Hand.transform.DOKill();
            m_Hand.transform.localPosition = m_InitPos;
            m_Hand.gameObject.SetActive(false);
            m_Point.gameObject.SetActive(false);
            m_Line.gameObject.SetActive(false);
        }

        void OnHandClick(bool rev)
        {
        }
    }
}
