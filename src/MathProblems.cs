/*
 * Generates a set number of random arithmetic problems at construction and exposes them as a list.
 * Each problem picks one of four operators with equal odds and two numbers from the inclusive
 * range given. The numbers are then adjusted so subtraction never goes negative and division
 * always comes out whole.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public class MathProblemType
{
    int numberOne;
    int numberTwo;
    Operator problemOperator;

    public int NumberOne
    {
        get { return numberOne; }
        set { numberOne = value; }
    }
    public int NumberTwo
    {
        get { return numberTwo; }
        set { numberTwo = value; }
    }
    public Operator ProblemOperator
    {
        get { return problemOperator; }
        set { problemOperator = value; }
    }
    public enum Operator
    {
        add,
        multiply,
        minus,
        divide
    }
}
/// <summary>
/// Create a list of MathProblemType which contains basic math problems using the numbers min and max for the operations
/// of add, multiply, minus, and divide.
/// </summary>
public class MathProblems
{
    int minimum;
    int maximum;
    int numProblems;

    /// <summary>
    /// Filled once by the constructor and never added to afterwards, though the setter can swap in
    /// another list.
    /// </summary>
    List<MathProblemType> mathProblemsList = new List<MathProblemType>();

    public List<MathProblemType> MathProblemsList
    {
        get { return mathProblemsList; }
        set { mathProblemsList = value; }
    }

    /// <summary>
    /// Returns a List of MathProblemType supplied by the user which has a list of basic
    /// math problems generated from the min and max numbers supplied and the numProblems.
    /// </summary>
    public MathProblems(int minNumber, int maxNumber, int numberOfProblems)
    {
        minimum = minNumber;
        maximum = maxNumber;
        numProblems = numberOfProblems;
        CreateMathProblems();
    }

    /// <summary>
    /// Creates the list of math problems
    /// </summary>
    void CreateMathProblems()
    {
        Random ran = new Random();

        for (int h = 0; h < numProblems; h++)
        {
            /// Create a mathProblemType and set its numbers
            MathProblemType temp = new MathProblemType();
            // Next(0, 4) yields 0 to 3, one value per operator, so every case is covered.
            switch (ran.Next(0, 4))
            {
                case 0: temp.ProblemOperator = MathProblemType.Operator.add; break;
                case 1: temp.ProblemOperator = MathProblemType.Operator.multiply; break;
                case 2: temp.ProblemOperator = MathProblemType.Operator.minus; break;
                case 3: temp.ProblemOperator = MathProblemType.Operator.divide; break;
            }
            // Next excludes its upper bound, hence maximum + 1 so that maximum itself can be
            // drawn. For a range of 1 to 10 this calls Next(1, 11).
            temp.NumberOne = ran.Next(minimum, maximum+1);
            temp.NumberTwo = ran.Next(minimum, maximum+1);
            switch (temp.ProblemOperator)
            {
                case MathProblemType.Operator.minus:
                    {
                        // Draws fresh pairs until the first number is at least the second, so the
                        // answer is zero or more; equal numbers give zero.
                        while (temp.NumberOne < temp.NumberTwo)
                        {
                            temp.NumberOne = ran.Next(minimum, maximum+1);
                            temp.NumberTwo = ran.Next(minimum, maximum+1);
                        }
                    }break;
                case MathProblemType.Operator.divide:
                    {
                        // The first number becomes the product, so dividing it by the second
                        // returns the original first number exactly: a draw of 3 and 4 becomes 12
                        // ÷ 4 = 3. The dividend can therefore reach maximum squared, beyond the
                        // requested range. A divisor of zero is drawn again from 1 up.
                        if (temp.NumberTwo == 0)
                            temp.NumberTwo = ran.Next(1, maximum+1);
                        temp.NumberOne = temp.NumberOne * temp.NumberTwo;
                    }break;
            }
            /// Add the math problem to the problem list
            mathProblemsList.Add(temp);
        }
    }
}
