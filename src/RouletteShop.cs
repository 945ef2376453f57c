/*
 * Shows the roulette shop once its product list is in memory. On enable it reuses a stored list or
 * waits for a request to fetch one, keeping the container hidden and the loading effect on in the
 * meantime. Disabling hides the container and stops the request.
 */
using ZALDAREX.Casino;
using System.Collections;
using UnityEngine;

public class RouletteShop : MonoBehaviour
{
    public GameObject go_container;

    private void OnEnable()
    {
        StartCoroutine("OpenShop");
    }

    private void OnDisable()
    {
        ZALDAREXTools.SetActive(go_container, false);

        StopAllCoroutines();
    }

    /// <summary>
    /// Started by name from OnEnable, so each enable checks the stored list again.
    /// </summary>
    private IEnumerator OpenShop()
    {
        LobbySystemManager.instance.SetActiveLoadingEffect(true, string.Empty);

        ZALDAREXTools.SetActive(go_container, false);

        // 상점데이터 로드 여부
        if (HttpResponseManager.instance.res_roulette_product_list != null
            && HttpResponseManager.instance.res_roulette_product_list.product_list != null)
        {
            ZALDAREXTools.SetActive(go_container, true);
        }
        else
        {
            // 데이터 요청
            yield return StartCoroutine(Http_Bonus.IE_Req_Roulette_Product_List());

            ZALDAREXTools.SetActive(go_container, true);
        }

        LobbySystemManager.instance.SetActiveLoadingEffect(false, string.Empty);
    }
}
