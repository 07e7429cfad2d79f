using UnityEngine;
using System.Collections.Generic;
using System;

#pragma warning disable 414

namespace Supporter
{
    /// @brief 비율 보정기
    public static class PercentMakeSupporter
    {
        #region props
        /// @brief 비율을 담을 배열
        private static List<int> _arrPercent;

        /// @brief 보정하기 전 숫자 합계
        private static int _iSumBaseValue;
        
        /// @brief 계산된 숫자 백분율 수치 더한 값
        private static int _iSumCalcValue;
        
        /// <summary>
        /// The total that SetPercent makes the values add up to.
        /// </summary>
        private static int _iTotalPercent;
        #endregion

        #region func
        /// @brief 사용법
        private static void Sample()
        {
            // Order of use: Init, AddValue, SetPercent, GetPercent, Clear. State is static and
            // shared, so only one split can run at a time.
            Init(100);
            AddValue(10);
            AddValue(40);
            SetPercent();
            GetPercent();
            Clear();
        }

        /// @brief 시작
        public static void Init(int __iTotalPercent)
        {
            //지워주세요.
            if (_arrPercent != null)
            {
                Clear();
            }
            
            //생성
            _arrPercent      = new List<int>();
            _iSumBaseValue   = 0;
            _iSumCalcValue   = 0; 
            _iTotalPercent   = __iTotalPercent;
        }
        
        /// @brief 숫자 추가
        public static void AddValue(int __iPercentValue)
        {
            if (_arrPercent == null)
            {
                Debug.Log("Init() 호출 필요.");
                return;
            }

            _arrPercent.Add(__iPercentValue);
        }

        /// @brief 숫자 비율화. 리스트 내 총 값만 맞춰짐. 세부 비율은 부정확하니 다시 계산해서 쓰세용
        public static void SetPercent()
        {
            if (_arrPercent == null)
            {
                Debug.Log("AddPercent() 호출 필요.");
                return;
            }

            // An empty list throws at the index-0 adjustment after the loops.
            var _iIndex = 0;
            var _iLength = _arrPercent.Count;
            //합계 계산
            for (_iIndex = 0; _iIndex < _iLength; _iIndex++)
            {
                // The sum adds onto _iSumBaseValue, which only Init and Clear reset. Call Init
                // before each SetPercent.
                _iSumBaseValue += _arrPercent[_iIndex];
            }

            //백분율로 보정
            for (_iIndex = 0; _iIndex < _iLength; _iIndex++)
            {
                // Total 100 with values 10 and 40 gives a sum of 50, so 20 and 80. With 1, 1, 1
                // each rounds to 33, and the missing 1 goes to index 0, which becomes 34.
                _arrPercent[_iIndex]  =  (int)Math.Round((double)(_iTotalPercent * _arrPercent[_iIndex]) / (double) _iSumBaseValue);
                _iSumCalcValue       +=  _arrPercent[_iIndex];
            }
            //배열가장 앞에 부족한 값 대입
            _arrPercent[0] += _iTotalPercent - _iSumCalcValue;
        }

        /// @brief 숫자 백분율 수치 리턴
        public static List<int> GetPercent()
        {
            if (_arrPercent == null)
            {
                Debug.Log("Make() 호출 필요.");
                return null;
            }
            return _arrPercent;
        }
    
        /// @brief 초기화 안하면 메모리 팍팍 누수. 꼭 초기화 하세요
        public static void Clear()
        {
            if (_arrPercent != null)
            {
                _arrPercent.Clear();
                _arrPercent = null;
            }

            // Resets all three counters to 0.
            _iSumBaseValue = _iSumCalcValue = _iTotalPercent = new int();
        }

        #endregion
    }
}
