/*
 * Fits the UI to the current screen shape. It measures the screen's height-to-width ratio and
 * chooses whether letterbox bands go above and below, at the sides, or nowhere. It also derives
 * the world-space corners of the usable area, which the bands, the UI children of the UI camera
 * and the event bands are placed against. Update watches the screen size and, after a change,
 * reruns CalcRatio, SetBand, SetUIPosition and SetEventBandPos until two full passes succeed.
 * CalcRatio must run first, because the others read the Band, ScreenLeftTop and ScreenRightBottom
 * values it writes.
 */
using UnityEngine;

public class DispManager : Module
{
    public SpriteRenderer band_1;          // 横長画面の画面の折り返し用
    public SpriteRenderer band_2;
    public Animation event_band_top; 　　      // バンド表示
    public Animation event_band_bottom;
    public enum eBAND {
        NONE,
        HORIZONTAL,     // 横長（上下に帯）
        VERTICAL,       // 長位置（左右に帯）
    }
    public eBAND Band;      // 画面帯
    /// <summary>
    /// Counts the full layout passes still owed. It is decremented only when CalcRatio and
    /// SetUIPosition both return true in the same frame.
    /// </summary>
    public int NeedSetDisp; // これ１以上になると、反映されるを起動するまでの間継続

    /// <summary>
    /// Screen size in pixels at the last successful CalcRatio. PrevScreen is written nowhere else.
    /// </summary>
    public Vector2 PrevScreen = Vector2.zero;
    /// <summary>
    /// World-space corners of the usable area, set in every branch of CalcRatio from pixel points
    /// through the UI camera.
    /// </summary>
    public Vector2 ScreenLeftTop = Vector2.zero;
    public Vector2 ScreenRightBottom = Vector2.zero;
    public float OrthographicRatio = 1.0f;   // WManager時の標準解像度に対しての倍率。（表示Window拡大時に使用）
    public float Ratio = 1.0f;              // 画面縦横比

    
    /// <summary>
    /// 全体的な初期化
    /// </summary>
    public void Init()
    {
        // 比率を求める
        CalcRatio();

        // 画面帯描画
        SetBand();

        // ワールド配置物配置
        SetUIPosition();
    }

    void Update()
    {
        // PrevScreen is only updated on success, so a size change seen before the UI camera and
        // map target exist resets the counter to 2 on every frame until they do.
        if (PrevScreen.x != Screen.width || PrevScreen.y != Screen.height)
        {
            NeedSetDisp = 2;    // スクリーンサイズ変更で 2
        }

        // スクリーンの解像度が変わって、Dispの設定後になるまでは繰り返し
        if (NeedSetDisp > 0)
        {
            // 比率を求める。変化しなくても初回はトリガ必要
            if (CalcRatio())
            {

                // 画面帯描画
                SetBand();

                // UI配置物配置
                if (SetUIPosition())
                {
                    SetEventBandPos();

                    // Each size change therefore yields two successful layout passes before the
                    // work stops.
                    NeedSetDisp--;
                }
            }
        }
    }

    /// <summary>
    /// 縦横比の計算。
    /// </summary>
    private bool CalcRatio()
    {
        // 基準画面用意。
        const float RATIO_4_3_HORI = 0.4864865f;
        const float RATIO_21_9_VERT = 0.5622189f;
        const float RATIO_VERTICAL = 3.0f / 4.0f;

        // Without the UI camera there is nothing to measure yet; Update tries again next frame.
        if (o.camera_ui == null)
            return false;

        // Larger means taller. For example, 1920x1080 gives 0.5625, which falls through every test
        // to the last branch.
        Ratio = (float)Screen.height / (float)Screen.width;

        // 縦横比で、WManagerのWindow表示範囲を定める
        if (Ratio < RATIO_4_3_HORI)
        {
            // 基準より横長
            OrthographicRatio = 1.0f;
            // Example: 2400x1080 gives 0.45. harfBand is 1080 / 0.4864865 / 2 ≈ 1110, so the
            // usable area spans x 90 to 2310 around the centre 1200, and the side bands cover the
            // rest.
            Band = eBAND.VERTICAL;
            // Screen.width / 2 is integer division, so an odd width loses half a pixel from the
            // centre.
            float harfBand = Screen.height / RATIO_4_3_HORI / 2.0f;
            ScreenLeftTop = o.camera_ui.ScreenToWorldPoint(new Vector2(Screen.width / 2 - harfBand, Screen.height));
            ScreenRightBottom = o.camera_ui.ScreenToWorldPoint(new Vector2(Screen.width / 2 + harfBand, 0));
        }
        else if (Ratio > RATIO_VERTICAL)
        {
            // 4:3より縦長 
            OrthographicRatio = 1.346f;
            // Example: 1024x1366 gives about 1.334. harfBand is 1024 × 0.75 / 2 = 384, so the
            // usable area spans y 299 to 1067 around 683.
            Band = eBAND.HORIZONTAL;
            float harfBand = Screen.width * RATIO_VERTICAL / 2.0f;
            ScreenLeftTop = o.camera_ui.ScreenToWorldPoint(new Vector2(0, Screen.height / 2 + harfBand));
            ScreenRightBottom = o.camera_ui.ScreenToWorldPoint(new Vector2(Screen.width, Screen.height / 2 - harfBand));
        }
        else if (Ratio < RATIO_21_9_VERT)
        {
            // 途中
            OrthographicRatio = 1.0f;
            // Between RATIO_4_3_HORI and RATIO_21_9_VERT the whole screen is used, with no bands
            // and no extra scale.
            Band = eBAND.NONE;
            ScreenLeftTop = o.camera_ui.ScreenToWorldPoint(new Vector2(0, Screen.height));
            ScreenRightBottom = o.camera_ui.ScreenToWorldPoint(new Vector2(Screen.width, 0));
        }
        else
        {
            // 4:3までの縦長
            OrthographicRatio = Ratio / RATIO_21_9_VERT;
            // OrthographicRatio above rises from 1 at RATIO_21_9_VERT to about 1.334 at
            // RATIO_VERTICAL. For example, 1920x1080 gives 0.5625 / 0.5622189 ≈ 1.0005.
            Band = eBAND.NONE;
            ScreenLeftTop = o.camera_ui.ScreenToWorldPoint(new Vector2(0, Screen.height));
            ScreenRightBottom = o.camera_ui.ScreenToWorldPoint(new Vector2(Screen.width, 0));
        }
       
        // UIカメラ倍
        if (o.camera_ui != null && o.map.Target() != null)
        {
            // fRatio = fOrigin / fNow scales the UI and background camera transforms by the ratio
            // of the original to the current orthographic size.
            float fNow = Map.OrthographicSize(Data.eMODE.GAME, Map.eSPECIFIC_CAMERA.NONE, Map.eSPECIFIC_CAMERA_TYPE.TALKING, false);
            float fOrigin = Map.OriginalOrthographicSize(Data.eMODE.GAME, Map.eSPECIFIC_CAMERA.NONE, Map.eSPECIFIC_CAMERA_TYPE.TALKING, false); 
            float fRatio = fOrigin / fNow;
            o.camera_ui.transform.localScale = new Vector3(fRatio, fRatio, 1.0f);
            o.camera_bg.transform.localScale = new Vector3(fRatio, fRatio, 1.0f);

            // Title時だけタイトル用にする
            if (o.d.Mode() == Data.eMODE.TITLE)
                Camera.main.orthographicSize = Map.OrthographicSize(Data.eMODE.TITLE, Map.eSPECIFIC_CAMERA.NONE, Map.eSPECIFIC_CAMERA_TYPE.TALKING, false);

            PrevScreen = new Vector2(Screen.width, Screen.height);

            return true;
        }
        // The corners and Band are already updated here, but a missing map target still reports
        // failure, so Update retries on the next frame.
        return false;
    }
    /// <summary>
    /// 画面帯生成。
    /// </summary>
    private void SetBand()
    {
        // 初回作成を除いて、作り直しの場合は削除する
        if (band_1 != null)
        {
            // Both bands are destroyed together because they are always created as a pair. When
            // Band is NONE, nothing is recreated.
            Destroy(band_1.gameObject);
            band_1 = null;
            Destroy(band_2.gameObject);
            band_2 = null;
        }

        // 縦向き横長画面に合わせる
        if (Band == eBAND.HORIZONTAL) {
            // band_1 is flipped and placed at the top edge, and band_2 at the bottom edge, both
            // centred horizontally in the usable area.
            GameObject prefab = (GameObject)Resources.Load("prefabs/op_ui_band_horizontal");
            band_1 = ((GameObject)Instantiate(prefab, o.camera_ui.transform, false)).GetComponent<SpriteRenderer>();
            band_2 = ((GameObject)Instantiate(prefab, o.camera_ui.transform, false)).GetComponent<SpriteRenderer>();
            // 帯はそのままだと向きが合わない
            band_1.flipY = true;
            band_1.transform.position = new Vector3((ScreenLeftTop.x + ScreenRightBottom.x) / 2, ScreenLeftTop.y, 0);
            band_2.transform.position = new Vector3((ScreenLeftTop.x + ScreenRightBottom.x) / 2, ScreenRightBottom.y, 0);

        }
        // 横広画面に合わせる
        else if (Band == eBAND.VERTICAL)
        {
            // band_1 is flipped and placed at the left edge, and band_2 at the right edge, both
            // centred vertically.
            GameObject prefab = (GameObject)Resources.Load("prefabs/op_ui_band_vertical");
            band_1 = ((GameObject)Instantiate(prefab, o.camera_ui.transform, false)).GetComponent<SpriteRenderer>();
            band_2 = ((GameObject)Instantiate(prefab, o.camera_ui.transform, false)).GetComponent<SpriteRenderer>();
            // 帯はそのままだと向きが合わない
            band_1.flipX = true;
            band_1.transform.position = new Vector3(ScreenLeftTop.x, (ScreenLeftTop.y + ScreenRightBottom.y) / 2, 0);
            band_2.transform.position = new Vector3(ScreenRightBottom.x, (ScreenLeftTop.y + ScreenRightBottom.y) / 2, 0);
        }
    }

    /// <summary>
    /// UI配置。可変サイズ表示に合わせて配置を変える。
    /// </summary>
    private bool SetUIPosition()
    {
        if (o.camera_ui != null && o.map.Target() != null)
        {
            // UIタイル配置
            GameObject ui;
            // Each child is looked up by name under the UI camera. ui_time is pinned to the
            // top-left corner, and the other three to the bottom-left corner.
            ui = o.camera_ui.transform.FindChild("ui_time").gameObject;
            ui.transform.position = new Vector3(ScreenLeftTop.x, ScreenLeftTop.y, 0);
            ui = o.camera_ui.transform.FindChild("ui_box_icon").gameObject;
            ui.transform.position = new Vector3(ScreenLeftTop.x, ScreenRightBottom.y, 0);
            ui = o.camera_ui.transform.FindChild("ui_first_forward").gameObject;
            ui.transform.position = new Vector3(ScreenLeftTop.x, ScreenRightBottom.y, 0);
            ui = o.camera_ui.transform.FindChild("ui_info").gameObject;
            ui.transform.position = new Vector3(ScreenLeftTop.x, ScreenRightBottom.y, 0);
            // ui_map_scale 位置合わせで頻繁に更新が必要なので、アイコン表示のみ配置するように。
             o.ui.SetIntroductPos(o.dm.ScreenLeftTop, o.dm.ScreenRightBottom);

            // A true result is what lets Update count the pass as done.
            return true;
        }
        return false;
    }

    /// <summary>
    /// 派手なバンドの位置合わせ（毎回）
    /// </summary>
    private void SetEventBandPos()
    {
        // Only the top band is checked, because AppearBand always creates the bottom one alongside
        // it.
        if (event_band_top != null)
        {
            event_band_top.transform.position = new Vector3(0, ScreenLeftTop.y, 0);
            event_band_bottom.transform.position = new Vector3(0, ScreenRightBottom.y, 0);
        }
    }

    /// <summary>
    /// 派手なバンドを出す
    /// </summary>
    public void AppearBand()
    {
        GameObject prefab = (GameObject)Resources.Load("prefabs/sp_event_band");
        // Each call instantiates a fresh pair under the UI camera and overwrites the fields.
        event_band_top = ((GameObject)Instantiate(prefab, o.camera_ui.transform, false)).GetComponent<Animation>();
        event_band_bottom = ((GameObject)Instantiate(prefab, o.camera_ui.transform, false)).GetComponent<Animation>();
        // Negating the y scale mirrors the bottom copy so it faces the opposite way from the top
        // one.
        event_band_bottom.transform.localScale = new Vector3(1, -event_band_bottom.transform.localScale.y, 1);
        SetEventBandPos();

        // アニメーションで出す
        event_band_top["op_band"].time = 1.0f;      // 再生位置
        // time is in seconds, so playback starts one second into op_band and runs forward.
        event_band_top["op_band"].speed = 1.0f;
        event_band_top.Play();
        event_band_bottom["op_band"].time = 1.0f;
        event_band_bottom["op_band"].speed = 1.0f;
        event_band_bottom.Play();
    }
    /// <summary>
    /// 派手なバンドを引っ込める
    /// </summary>
    public void DisappearBand()
    {
        // キープされているならば演出処理に移行する
        if (event_band_top != null)
        {
            // アニメーションで戻す
            event_band_top["op_band"].normalizedTime = 1.0f;      // 再生位置
            // normalizedTime 1 is the clip's end, and speed -1 plays it back toward the start. The
            // objects are kept, so SetEventBandPos keeps repositioning them.
            event_band_top["op_band"].speed = -1.0f;
            event_band_top.Play();
            event_band_bottom["op_band"].normalizedTime = 1.0f;
            event_band_bottom["op_band"].speed = -1.0f;
            event_band_bottom.Play();
        }

    }
}
