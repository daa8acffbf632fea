/*
 * Declares a static, parameterless RequestReview call for requesting a review.
 */
using System.Runtime.CompilerServices;
using UnityEngine;
public class NativeReviewRequest { 
    public static void RequestReview() {}
 }
