/*
 * One serializable question with its kind, text, point worth and image, plus the enum of the two
 * kinds.
 */
using UnityEngine;

[System.Serializable]
public class Question
{
    public QuestionType Type;
    public string questionText;
    public int pointWorth;
    public Sprite image;
}

public enum QuestionType
{
    Text,
    Image
}
