/*
 * Splits the integer part of a number into decimal digits, least significant first, and returns
 * them as doubles. The list is cleared and reused on every call, so 11.12 gives [1, 1] and 0 gives
 * [0].
 */
using System.Collections.Generic;
using UnityEngine;

public class NumberCruncher {

    private List<int> m_digits = new List<int>();
    private List<double> m_numbers = new List<double>();

    private void Start()
    {
        double value = 11.12;
        List<double> results = Crunch(value);
    }

    public List<double> Crunch(double _number)
    {
        int integer = (int)_number;
        double frac = _number - integer;

        GetDigits(integer);
        GetRollToNumbers(frac, _number);

        return m_numbers;
    }

    private void GetDigits(int _number)
    {
        m_digits.Clear();

        // Negative inputs yield negative digits, since C# remainder keeps the dividend's sign: -23
        // gives -3, -2.
        for (; _number != 0; _number /= 10)
        {
            m_digits.Add(_number % 10);
        }

        if (m_digits.Count == 0)
        {
            m_digits.Add(0);
        }
    }

    private void GetRollToNumbers(double _frac, double _value)
    {
        m_numbers.Clear();

        for (int i=0; i < m_digits.Count; i++)
        {
            m_numbers.Add(m_digits[i]);
        }
    }

}
