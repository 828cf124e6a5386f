/*
 * Enumerates the kinds of analytics hit, from page views to timings.
 */
using UnityEngine;

public enum GoogleAnalyticsHitType { PAGEVIEW, APPVIEW, EVENT, TRANSACTION, ITEM, SOCIAL, EXCEPTION, TIMING }
