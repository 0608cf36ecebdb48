-- Default styles in NET_T_CHART_STYLE_DEFAULT. ChartConfigPage reads the 'chart' rows and picks by
-- FIELDFLAG: 'chart' is a new chart, 'Series' the child the Add menu of <Chart.Series
-- AddType="Series"> inserts (attribute values without spaces; '1' there and the '^' in the body
-- become the new series number). MediaConfigWindow ("New ...") takes the first row of its media
-- type, so the 'chart' row sorts before 'Series'; each child with a Type gets an editor and is kept
-- on save, and ImgPlayer, MultiImgs and SingleImg read the children named here.
INSERT INTO net_t_chart_style_default (mediatype, fieldflag, defaultxml) VALUES ('chart', 'chart', '<Chart>
  <Chart.Title Enabled="False"/>
  <Chart.ChartArea>
    <ChartArea ItemName="Item1">
      <CahwtArea.Attribute>
        <Setter Property="Name" Value="Area1" Note="名称"/>
      </CahwtArea.Attribute>
      <ChartArea.Axis/>
      <ChartArea.Area3DStyle Enabled="False"/>
    </ChartArea>
  </Chart.ChartArea>
  <Chart.Series Menu="Add" AddType="Series"/>
  <Chart.ToopTip/>
</Chart>');
INSERT INTO net_t_chart_style_default (mediatype, fieldflag, defaultxml) VALUES ('chart', 'Series', '<Series Note="序列1" ItemName="Item1" Menu="Delete"><Series.Attribute>
  <Setter Property="Name" Value="Series^" Note="名称"/>
  <Setter Property="ChartArea" Value="Area1" Note="所在区域名称"/>
  <Setter Property="ChartType" Value="Line" Note="序列类型[Line:折线图;Column:柱子;Point:散点]"/>
  <Setter Property="XValueType" Value="DateTime" Note="x轴数据类型"/>
</Series.Attribute><Series.Custom/><Series.Marker Enabled="False"/></Series>');
INSERT INTO net_t_chart_style_default (mediatype, fieldflag, defaultxml) VALUES ('movie', 'movie', '<Movie>
  <borderColor Name="边框颜色" Type="Color">255,76,76,76</borderColor>
  <bgColor Name="背景颜色" Type="Color">255,255,255,255</bgColor>
  <maxZoomValue Name="最大放大倍数" Type="Text">4</maxZoomValue>
  <interval Name="播放间隔(毫秒)" Type="Text">500</interval>
  <curIndexC Name="序号颜色" Type="Color">255,255,255,255</curIndexC>
  <curIndexBgC Name="序号背景颜色" Type="Color">255,43,74,111</curIndexBgC>
  <imgWidth Name="图片宽度" Type="Text">400</imgWidth>
  <bindWidthHeight Name="宽高绑定" Type="ComboBox" Param="[None;OnWidth;OnHeight;Disable]">None</bindWidthHeight>
  <menuVisible Name="显示菜单" Type="Text">true</menuVisible>
</Movie>');
INSERT INTO net_t_chart_style_default (mediatype, fieldflag, defaultxml) VALUES ('singleimg', 'singleimg', '<SingleImg>
  <picWidth Name="图片宽度" Type="Text">512</picWidth>
  <bgColor Name="背景颜色" Type="Color">255,255,255,255</bgColor>
</SingleImg>');
INSERT INTO net_t_chart_style_default (mediatype, fieldflag, defaultxml) VALUES ('multiimgs', 'multiimgs', '<MultiImgs>
  <picWidth Name="图片宽度" Type="Text">512</picWidth>
  <bgColor Name="背景颜色" Type="Color">255,255,255,255</bgColor>
</MultiImgs>');
COMMIT;
